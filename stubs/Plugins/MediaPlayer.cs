// Stand-in for the phone's music player plug-in (MediaPlayerBinding and MediaPlayerManager).
// Nothing is queued on it here, so play starts nothing and neither event is ever raised.
using System;
using System.Collections.Generic;

#pragma warning disable CS0067 // the phone raises these; here nothing does

public static class MediaPlayerBinding
{
	static readonly Queue<string> queue = new Queue<string>();
	static bool playing;

	public static void play() { playing = queue.Count > 0; }
	public static bool isPlaying() { return playing; }
	public static void stop() { playing = false; }
}

public static class MediaPlayerManager
{
	public static event Action mediaPlayerFinished;
	public static event Action mediaPlayerCancelled;
}
