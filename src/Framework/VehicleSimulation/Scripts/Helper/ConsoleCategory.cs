public enum ConsoleCategory {
	Default,
	Audio,
	Database,
	Events,
	GameStates,
	Graphics,
	SaveGame,
	Input,
	Gameplay
}
