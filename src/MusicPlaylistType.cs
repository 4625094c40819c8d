/// <summary>
/// The music playlists: menus and screens, the challenge types, and one per world.
/// </summary>
public enum MusicPlaylistType
{
	TitleScreen,
	Menus,
	SummaryScreen,
	Obstacles,
	Targets,
	Asteroids,
	Magnus,
	Spacetopus,
	NeoFlopicron,
	Forsaken
}
