/*
 * Decides whether the player met the current level's extra skill goal and, if so, marks it on the
 * game manager's current level. CheckForPassSkillRequirement picks a level check by searching the
 * upper-cased level name for "LEVEL 03" to "LEVEL 06". Each check reads flags that other
 * components set during play: no rat angered, no spike hit, no snake egg broken, or no stackable
 * box touched water. A check only ever sets SkillAccomplished to true, so a failed check leaves
 * any earlier value as it was, and names that match none of the four do nothing.
 */
using UnityEngine;

public class SkillAccomplishedCheck : MonoBehaviour
{

		public GameObject lvl02_batObj;
		public GameObject lvl03_ratOne;
		public GameObject lvl03_ratTwo;
		public GameObject lvl03_ratThree;
		public GameObject lvl03_ratFour;
		public bool lvl04_hasBeenInjuredBySpike;

		public GameObject snakeEggOne;
		public GameObject snakeEggTwo;
		public GameObject snakeEggThree;
		public GameObject snakeEggFour;
		public GameObject snakeEggFive;

		public GameObject stackableBox1;
		public GameObject stackableBox2;
		public GameObject stackableBox3;

		public void CheckForPassSkillRequirement ()
		{
				// Tests run in order and the first matching substring wins; a name such as
				// "Chapter 01 Level 04" upper-cases to contain "LEVEL 04".
				if (ToolBox.gameManager.currentLevel.Name.ToUpper ().Contains ("LEVEL 03")) {
						CheckForSkillRequirementLevel03 ();
				} else if (ToolBox.gameManager.currentLevel.Name.ToUpper ().Contains ("LEVEL 04")) {
						CheckForSkillRequirementLevel04 ();
				} else if (ToolBox.gameManager.currentLevel.Name.ToUpper ().Contains ("LEVEL 05")) {
						CheckForSkillRequirementLevel05 ();
				} else if (ToolBox.gameManager.currentLevel.Name.ToUpper ().Contains ("LEVEL 06")) {
						CheckForSkillRequirementLevel06 ();
				}
		}

		private void CheckForSkillRequirementLevel03 ()
		{
				// Only the first two rats are null-checked: if either is missing the goal is not
				// granted, while the other two must be assigned.
				if (lvl03_ratOne != null && lvl03_ratTwo != null 
						&& lvl03_ratOne.GetComponent<EnemyPatrol2D> ().hasBeenAngered == false 
						&& lvl03_ratTwo.GetComponent<EnemyPatrol2D> ().hasBeenAngered == false
						&& lvl03_ratThree.GetComponent<EnemyPatrol2D> ().hasBeenAngered == false 
						&& lvl03_ratFour.GetComponent<EnemyPatrol2D> ().hasBeenAngered == false) {
						ToolBox.gameManager.currentLevel.SkillAccomplished = true;
				}
		}

		private void CheckForSkillRequirementLevel04 ()
		{
				// PlayerController sets this when a spike (a "BounceBack Object") hits the player.
				if (lvl04_hasBeenInjuredBySpike == false) {
						ToolBox.gameManager.currentLevel.SkillAccomplished = true;
				}
		}

		private void CheckForSkillRequirementLevel05 ()
		{
				if (snakeEggOne.GetComponent<SnakeEggBreak> ().hasBrokenEgg == false && snakeEggTwo.GetComponent<SnakeEggBreak> ().hasBrokenEgg == false 
						&& snakeEggThree.GetComponent<SnakeEggBreak> ().hasBrokenEgg == false && snakeEggFour.GetComponent<SnakeEggBreak> ().hasBrokenEgg == false 
						&& snakeEggFive.GetComponent<SnakeEggBreak> ().hasBrokenEgg == false) {
						ToolBox.gameManager.currentLevel.SkillAccomplished = true;
				}
		}

		private void CheckForSkillRequirementLevel06 ()
		{
				if (stackableBox1.GetComponent<StackableBoxInWater> ().hasBeenUnderWater == false 
						&& stackableBox2.GetComponent<StackableBoxInWater> ().hasBeenUnderWater == false 
						&& stackableBox3.GetComponent<StackableBoxInWater> ().hasBeenUnderWater == false) {
						ToolBox.gameManager.currentLevel.SkillAccomplished = true;
				}
		}
}
