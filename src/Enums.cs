/*
 * Declares the enums the game shares. Some are also used as numbers: PlayerInteractions subtracts
 * GameLevel members to index its per-level arrays, and JoystickGUIState values are combined as bit
 * flags.
 */
using System;

// The game's own enums. A field without an initialiser takes the first member.
public enum GameLevel { NONE, CHAPTER_01_BOOTSTRAP, CHAPTER_01_PROTOTYPE_LEVEL, CHAPTER_01_TITLE_START_LEVEL, CHAPTER_01_LEVEL_CHAMBER,
	/// <summary>
	/// The member order matters: LEVEL_01 minus TITLE_START_LEVEL is 2, the index of
	/// scrollBtnLvl01, and LEVEL_06 minus LEVEL_01 is 5, the last achievement slot. Inserting a
	/// member shifts both.
	/// </summary>
	CHAPTER_01_LEVEL_01, CHAPTER_01_LEVEL_02, CHAPTER_01_LEVEL_03, CHAPTER_01_LEVEL_04, CHAPTER_01_LEVEL_05, CHAPTER_01_LEVEL_06 }
public enum GameLevelCategory { NONE, BOOTSTRAP, PROTOTYPE, TITLE_START, LEVEL_CHAMBER, LEVEL }
// INACTIVE first: an unlit torch (torchState has no initialiser) starts INACTIVE.
public enum ToggleState { INACTIVE, ACTIVE, DISABLED }
public enum HoldState { NOT_HELD, PICKED_UP }
/// <summary>
/// Each member is its own bit, so a value of 5 means LEFT_PRESSED together with ACTION_PRESSED.
/// </summary>
[Flags]
public enum JoystickGUIState { NONE_PRESSED = 0, LEFT_PRESSED = 1, RIGHT_PRESSED = 2, ACTION_PRESSED = 4, ACTION_PROCESSED = 8, JUMP_PRESSED = 16, JUMP_PROCESSED = 32 }
public enum GameAchievementTypes { NONE, SKILL, JEWEL }
public enum DoorType { WOOD_DOOR, LOCKED_WOOD_DOOR }
public enum CameraZoomState { ZOOM_IN, ZOOM_OUT, ZOOM_OUT_2X }
public enum ZoomState { ZOOM_IN, ZOOM_OUT }
public enum CameraYAdjust { NONE, ADJUST_UP, ADJUST_DOWN }
public enum DirectionFacing { LEFT, RIGHT }
public enum PlayerLifeState { ALIVE }
public enum HorizontalTrajectoryState { NO_HORIZONTAL_MOVEMENT, MOVING_LEFT, MOVING_RIGHT }
public enum VerticalTrajectoryState { NO_VERTICAL_MOVEMENT, MOVING_UPWARDS, MOVING_DOWNWARDS }
