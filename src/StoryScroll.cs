/*
 * Each time the object is enabled, chooses one story page under Scroll Image/Panel/Container to
 * match the game manager's story level, and points the attached NGUI drag component at that page
 * so the player drags its text. The first drag after each enable switches off the page's position
 * tween, so dragging takes over from any scripted motion. The disabledTweening flag limits that
 * switch-off to once per enable.
 */
using UnityEngine;

public class StoryScroll : MonoBehaviour {

    private GameObject scrollPageObj;
    private bool disabledTweening = false;

    // Use this for initialization
    void OnEnable() {

        // Reset on every enable so the next first drag turns off the tween of the newly chosen
        // page.
        disabledTweening = false;

        // Any level outside these seven leaves scrollPageObj as it was set on an earlier enable.
        if (ToolBox.gameManager.storyScrollLevel == GameLevel.CHAPTER_01_TITLE_START_LEVEL) {
            scrollPageObj = transform.FindChild("Scroll Image").FindChild("Panel").FindChild("Container").FindChild("Title Start Screen Story").gameObject;
        }
        else if (ToolBox.gameManager.storyScrollLevel == GameLevel.CHAPTER_01_LEVEL_01) {
            scrollPageObj = transform.FindChild("Scroll Image").FindChild("Panel").FindChild("Container").FindChild("Level 01 Story").gameObject;
        }
        else if (ToolBox.gameManager.storyScrollLevel == GameLevel.CHAPTER_01_LEVEL_02) {
            scrollPageObj = transform.FindChild("Scroll Image").FindChild("Panel").FindChild("Container").FindChild("Level 02 Story").gameObject;
        }
        else if (ToolBox.gameManager.storyScrollLevel == GameLevel.CHAPTER_01_LEVEL_03) {
            scrollPageObj = transform.FindChild("Scroll Image").FindChild("Panel").FindChild("Container").FindChild("Level 03 Story").gameObject;
        }
        else if (ToolBox.gameManager.storyScrollLevel == GameLevel.CHAPTER_01_LEVEL_04) {
            scrollPageObj = transform.FindChild("Scroll Image").FindChild("Panel").FindChild("Container").FindChild("Level 04 Story").gameObject;
        }
        else if (ToolBox.gameManager.storyScrollLevel == GameLevel.CHAPTER_01_LEVEL_05) {
            scrollPageObj = transform.FindChild("Scroll Image").FindChild("Panel").FindChild("Container").FindChild("Level 05 Story").gameObject;
        }
        else if (ToolBox.gameManager.storyScrollLevel == GameLevel.CHAPTER_01_LEVEL_06) {
            scrollPageObj = transform.FindChild("Scroll Image").FindChild("Panel").FindChild("Container").FindChild("Level 06 Story").gameObject;
        }

        // The page must carry a UILabel, which becomes the drag content.
        GetComponent<UIDragObject>().target = scrollPageObj.transform;
        GetComponent<UIDragObject>().contentRect = scrollPageObj.GetComponent<UILabel>();
    }

    /// <summary>
    /// Called for each drag movement; after the first one, the flag skips the component lookup.
    /// </summary>
    void OnDrag(Vector2 vec) {
        if (!disabledTweening) {
            scrollPageObj.GetComponent<TweenPosition>().enabled = false;
            disabledTweening = true;
        }
    }


}
