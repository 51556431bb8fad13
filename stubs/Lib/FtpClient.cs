// Stand-in for the ftp_Client library: the calls the program makes, handed on to FluentFTP.
// Failures throw, as the callers expect.
using System.IO;
using FluentFTP;

namespace ftp_Client
{
	public class FtpClient
	{
		private readonly FluentFTP.FtpClient client;
		private readonly string remoteDir;

		public bool BinaryMode
		{
			get { return client.Config.UploadDataType == FtpDataType.Binary; }
			set { client.Config.UploadDataType = value ? FtpDataType.Binary : FtpDataType.ASCII; }
		}

		public FtpClient(string host, string user, string pass, string remoteDir)
		{
			client = new FluentFTP.FtpClient(host, user, pass);
			this.remoteDir = remoteDir;
		}

		/// <summary>Connects and enters the remote folder.</summary>
		public void Login()
		{
			client.Connect();
			if (!string.IsNullOrEmpty(remoteDir)) client.SetWorkingDirectory(remoteDir);
		}

		/// <summary>Stores the file under its own name in the current folder.</summary>
		public void Upload(string fileName, bool resume)
		{
			FtpStatus status = client.UploadFile(fileName, Path.GetFileName(fileName), resume ? FtpRemoteExists.Resume : FtpRemoteExists.Overwrite);
			if (status == FtpStatus.Failed) throw new IOException("FTP upload failed: " + fileName);
		}

		public void MakeDir(string dir)
		{
			if (client.DirectoryExists(dir)) throw new IOException("FTP folder exists: " + dir);
			client.CreateDirectory(dir);
		}

		public void ChangeDir(string dir)
		{
			client.SetWorkingDirectory(dir);
		}

		/// <summary>Disconnects; the same client may log in again.</summary>
		public void Close()
		{
			client.Disconnect();
		}
	}
}
