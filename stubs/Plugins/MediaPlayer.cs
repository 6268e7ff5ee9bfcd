// Stand-in for the phone's music player plug-in (MediaPlayerBinding and MediaPlayerManager).
// Nothing is queued on it here, so play starts nothing and neither event is ever raised.
using System;

#pragma warning disable CS0067 // the phone raises these; here nothing does

public static class MediaPlayerBinding
{
	public static void play() { }
	public static bool isPlaying() { return false; }
	public static void stop() { }
}

public static class MediaPlayerManager
{
	public static event Action mediaPlayerFinished;
	public static event Action mediaPlayerCancelled;
}
