/*
 * Plays a WAVE file without blocking by calling the native PlaySound from CoreDll.DLL through
 * P/Invoke.
 */
namespace voiceCal
{
	using System;
	using System.Runtime.InteropServices;
  
	public class Sound 
	{
		// sndPlaySound flags 
		enum Flags : int 
		{   
			SND_SYNC = 0x0000 ,  /* 声音同步播放 */
			SND_ASYNC = 0x0001 ,  /* 播放声音时立即返回 */
			SND_NODEFAULT = 0x0002 ,  /* 不使用缺省的声音事件 */
			SND_MEMORY = 0x0004 ,  /* 播放声音由lpszSoundName指向 */
			SND_LOOP = 0x0008 ,  /* 一直循环播放同一声音，直到再次调用sndPlaySound */
			SND_NOSTOP = 0x0010 ,  /* 若声音正在播放，则函数立即返回FALSE。 */
			SND_NOWAIT = 0x00002000 , /* 若驱动程序正忙则函数立即返回 */
			SND_ALIAS = 0x00010000,   /* 说明lpszSoundName是一个在注册表中的声音联合 */
			SND_ALIAS_ID = 0x00110000 ,
			SND_FILENAME = 0x00020000 , /* 说明lpszSoundName是一个WAVE文件 */
			SND_RESOURCE = 0x00040004    /* 说明lpszSoundName是一个WAVE资源 */
		};

		/// <summary>
		/// Play combines SND_FILENAME and SND_ASYNC into 0x00020001 and ignores the int result.
		/// </summary>
		[DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
		extern private static int WCE_PlaySound(string szSound, IntPtr hMod, int flags);
		private string m_fileName;

		public Sound(string fileName)
		{
			this.m_fileName = fileName;
		}

		/// <summary>
		/// 播放声音
		/// </summary>
		public void Play() 
		{
			// A null name plays nothing; otherwise the call returns without waiting for playback
			// to finish.
			if (this.m_fileName != null) 
				WCE_PlaySound(this.m_fileName, IntPtr.Zero, (int)(Flags.SND_FILENAME | Flags.SND_ASYNC));
		}
	}
}
