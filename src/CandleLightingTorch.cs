using UnityEngine;

/// <summary>
/// Torch that lights the held candle when activated; it starts inactive.
/// </summary>
public class CandleLightingTorch : ToggleObject
{
	public GameObject candleRadialLight;
	

	void Start()
	{
		toggleState = ToggleState.INACTIVE;
		
	}

	/// <summary>
	/// Deactivate simply runs Activate, so every press at the torch tries to light the candle.
	/// </summary>
	public override void Deactivate()
	{
		Activate();
	}

	public override void Activate()
	{
		Debug.Log("$ACTIVATE Torch$");
		toggleState = ToggleState.ACTIVE;

		// Only a held object whose name contains "CANDLE" is lit, and it must carry a
		// HoldableCandle component.
		if (ToolBox.playerInteractions.isHoldingPuzzleObject == true && ToolBox.playerInteractions.puzzleObjectHolding.name.ToUpper().Contains("CANDLE") == true)
		{
			// turn on lights
			if (candleRadialLight != null)
			{
				candleRadialLight.SetActive(true);
			}
			ToolBox.playerInteractions.puzzleObjectHolding.GetComponent<HoldableCandle>().CandleOn();
		}
	}
}
