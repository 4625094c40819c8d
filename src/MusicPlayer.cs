using UnityEngine;

/// <summary>
/// Plays the music playlists and the level's ambience. Nothing is heard in this build; the
/// playlist, the song in it and whether the ambience runs are kept.
/// </summary>
public class MusicPlayer : SingletonBase<MusicPlayer>
{
	[SerializeField]
	private MusicPlaylist[] _Playlists;

	private bool _IsPlaying;
	private MusicPlaylistType _CurrentPlaylistType;
	private int _CurrentSongIndex;
	private bool _IsSceneAmbiencePlaying;

	/// <summary>
	/// Starts the playlist from its first song; asking for the playlist already playing leaves it
	/// going, so moving between menus does not restart the music.
	/// </summary>
	public void StartPlaylist(MusicPlaylistType playlistType)
	{
		if (_IsPlaying && _CurrentPlaylistType == playlistType)
		{
			return;
		}

		_IsPlaying = true;
		_CurrentPlaylistType = playlistType;
		_CurrentSongIndex = 0;
	}

	/// <summary>
	/// Moves on to the next song of the current playlist, after the last back to the first.
	/// </summary>
	public void SwitchToNextSong()
	{
		int songCount = GetSongCount(_CurrentPlaylistType);
		_CurrentSongIndex = songCount > 0 ? (_CurrentSongIndex + 1) % songCount : 0;
	}

	public void StopSceneAmbience()
	{
		_IsSceneAmbiencePlaying = false;
	}

	private int GetSongCount(MusicPlaylistType playlistType)
	{
		if (_Playlists != null)
		{
			foreach (MusicPlaylist playlist in _Playlists)
			{
				if (playlist._PlaylistType == playlistType && playlist._Songs != null)
				{
					return playlist._Songs.Length;
				}
			}
		}
		return 0;
	}
}

/// <summary>
/// One playlist: its type and its songs in order.
/// </summary>
[System.Serializable]
public class MusicPlaylist
{
	public MusicPlaylistType _PlaylistType;
	public AudioClip[] _Songs;
}
