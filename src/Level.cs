/*
 * Describes one game level: fixed identity fields (name, id, category, skill description, music
 * track) set once by the constructor, plus progress flags the game flips during play. Level
 * definitions are built once in a table and looked up by case-insensitive name match. Their
 * Solved, SecretFound, SkillAccomplished and StoryScrollFound flags are saved and restored under
 * keys formed from Name, so Name must be unique, and renaming a level drops its saved progress.
 */
using UnityEngine;

//Levels are our database entries and static definitions of what parts of the game we would like to present to the player
public class Level
{
	private string name = "<no name>";
	private string skillDescription = "<no description>";
	private bool solved = false;
	private bool keyFound = false;
	private bool secretFound = false;
	private bool skillAccomplished = false;
	private bool storyScrollFound = false;
	private bool hasEndLevelSkillReqCheck = false;
	private GameLevel levelId = GameLevel.NONE;
	private GameLevelCategory levelCat = GameLevelCategory.NONE;
	/// <summary>
	/// The "&lt;no name&gt;" default is tested when picking music, and a level left with it gets a
	/// fallback track.
	/// </summary>
	private string backgroundMusicName = "<no name>"; //matches asset name

	public Level(string lvlName = "<no name>", GameLevel lvlId = GameLevel.NONE, GameLevelCategory lvlCat = GameLevelCategory.NONE, string skillDescription = "<no description>", string backgroundMusicName = "<no name>", float xSpawnPt = 0.0f, float ySpawnPt = 0.0f)
	{
		Name = lvlName;
		SkillDescription = skillDescription;
		BackgroundMusicName = backgroundMusicName;
		levelId = lvlId;
		levelCat = lvlCat;
	}

	public string Name {
		get { return name; }
		set { name = value; }
	}

	public string SkillDescription {
		get { return skillDescription; }
		set { skillDescription = value; }
	}

	public bool Solved {
		get { return solved; }
		set { solved = value; }
	}

	public bool StoryScrollFound {
		get { return storyScrollFound; }
		set { storyScrollFound = value; }
	}

	public bool SkillAccomplished {
		get { return skillAccomplished; }
		set { skillAccomplished = value; }
	}

	public bool SecretFound {
		get { return secretFound; }
		set { secretFound = value; }
	}

	/// <summary>
	/// Not saved with the other flags; it is recomputed at startup for certain levels.
	/// </summary>
	public bool HasEndLevelSkillReqCheck {
		get { return hasEndLevelSkillReqCheck; }
		set { hasEndLevelSkillReqCheck = value; }
	}

	public bool KeyFound {
		get { return keyFound; }
		set { keyFound = value; }
	}

	public string BackgroundMusicName {
		get { return backgroundMusicName; }
		set { backgroundMusicName = value; }
	}

	public GameLevel LevelId {
		get { return levelId; }
		set { levelId = value; }
	}

	public GameLevelCategory LevelCat {
		get { return levelCat; }
		set { levelCat = value; }
	}
}
