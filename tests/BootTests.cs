/*
 * Boots the game from a single saved line that marks level 1 solved, then checks that the title
 * scene, its music, the pause button and the read-back solved flag are all in place.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootLoadsTitleSceneWithSavedProgressAndItsMusic()
	{
		TestScene.Boot("Chapter 01 Level 01 - solved\t1");

		Assert.Equal("Title Start Scene", Application.loadedLevelName);
		Assert.Equal(GameLevel.CHAPTER_01_TITLE_START_LEVEL, ToolBox.gameManager.currentLevel.LevelId);
		Assert.True(ToolBox.gameManager.levelFromString("Chapter 01 Level 01").Solved);
		Assert.True(ToolBox.gameGUI.pauseButton.activeInHierarchy);
		Assert.True(AudioController.IsPlaying("Pool of Thoughts"));
	}
}
