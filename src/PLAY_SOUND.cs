/*
 * Plays a sound file through winmm's PlaySound when enabled; READ_SETUP fills static fields shared
 * by every instance and must run before PLAY, or nothing plays.
 */
using System.Runtime.InteropServices;

namespace LanveRen
{
	public class PLAY_SOUND
	{
		[DllImport("winmm.dll", EntryPoint="PlaySound")]
		private static extern bool PlaySound(string lpszName, int hModule, int dwFlags);

		private static string INI_play_sound_location = null;
		private static int INI_play_sound = 0;

		public void READ_SETUP()
		{
			MAIN_DATA MAIN_DATA = new MAIN_DATA();			
			INI_play_sound_location = MAIN_DATA.load_inistring("setup","play_sound_location");
			INI_play_sound = MAIN_DATA.load_ini("setup","play_sound");
		}

		public void PLAY()
		{
			if(INI_play_sound==1)
			{
				// Flag 1 is SND_ASYNC, so the call returns without waiting for playback to end.
				PlaySound(INI_play_sound_location, 0, 0x00000001);	  
			}
		}
	}
}
