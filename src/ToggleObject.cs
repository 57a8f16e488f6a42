using UnityEngine;

/// <summary>
/// Base switch with three states; stateChanged records whether the last Activate or Deactivate
/// actually changed the state.
/// </summary>
public class ToggleObject : MonoBehaviour
{
    //CURRENT SWITCH STATE
    public ToggleState toggleState = ToggleState.DISABLED;
    
    //THE PREVIOUS SWITCH STATE
    public ToggleState previousToggleState = ToggleState.DISABLED;
    
    //SET TO TRUE WHENEVER THE SWITCH HAS ACTUALLY BEEN ACTIVATED("PULLED") OR INACTIVATED("PUSHED")
    public bool stateChanged = false;

    
    //CALLED WHEN THE USER INTERACTS WITH THE SWITCH
    public virtual void Activate()
    {
        Debug.Log("$ACTIVATE TOGGLE OBJECT$");
        
        // Leaving DISABLED counts as a change in either direction, so a freshly disabled switch
        // reports a change on its first use.
        if (toggleState == ToggleState.INACTIVE || toggleState == ToggleState.DISABLED)
        {
            stateChanged = true;
        } else
        {
            stateChanged = false;
        }
        
        toggleState = ToggleState.ACTIVE;
    }//end method Activate


    public virtual void Deactivate()
    {
        Debug.Log("$DEACTIVEATE TOGGLE OBJECT$");
        
        if (toggleState == ToggleState.ACTIVE || toggleState == ToggleState.DISABLED)
        {
            stateChanged = true;
        } else
        {
            stateChanged = false;
        }
        
        toggleState = ToggleState.INACTIVE;
    }//end method Deactivate
    
    
    public virtual void Disable()
    {
        Debug.Log("$DISABLE TOGGLE OBJECT$");
        
        // Disable does not touch stateChanged, which keeps whatever the last Activate or
        // Deactivate set.
        toggleState = ToggleState.DISABLED;
    }
}
