/// <summary>
/// Something that happened to a player, e.g. Player.PlayerDefeatedEvent.
/// </summary>
public delegate void PlayerEvent(Player player);
