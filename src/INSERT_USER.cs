namespace LanveRen
{
	public class INSERT_USER
	{
		public void get_user_data() { }
		public void create_group() { }
		public bool check_if_NIP_exists() { return false; }
		public void insert_user_1_12() { }
		public void insert_user_1_20() { }
		public void insert_user_1_21() { }
		public void insert_user_1_22() { }
		public void update_by_NIP() { }
	}
}
