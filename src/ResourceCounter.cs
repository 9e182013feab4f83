/*
 * Builds up a resource over time: each call to ResourceOperation ticks a 3-second timer, and when
 * the time is up it resets the timer and adds the current rate, capped at capacity. The rate never
 * drops below 20 and the capacity never below 1000. initResourceCounter must run first to set the
 * timer and the starting count.
 */
using UnityEngine;

public class ResourceCounter {
	
	//timer
	timer ResourceAddTimer = new timer();
	//internal variables
	int currentResourceCount;
	int currentResourceAddAmount = 20;
	int currentResourceCapacity = 1000;
    bool hasGUICtrl;
    _gui_barControl abarcontrol;

    public ResourceCounter()
    {
    }

	/// <summary>
	/// The bar is optional; the text is used only when a bar is given.
	/// </summary>
	public void initResourceCounter(int startingResource, GUITexture abar = null, GUIText atext = null)
	{
		ResourceAddTimer.initTime(3.0f);
		currentResourceCount = startingResource;

        if (abar != null)
        {
            abarcontrol = new _gui_barControl();
            abarcontrol.initBarControl(abar, atext);
            UpdateDisplay();
            hasGUICtrl = true;
        }
	}
	
	/// <summary>
	/// A call that finds the timer done does not tick it. For example, 990 plus a rate of 20 gives
	/// 1010, which is clamped to 1000.
	/// </summary>
	public void ResourceOperation()
	{
		if (!ResourceAddTimer.DoneTImeCounting())
		{
			ResourceAddTimer.TickTock();
		}
		else
		{
			ResourceAddTimer.resetTimer();
			currentResourceCount += currentResourceAddAmount;
            if (currentResourceCount > currentResourceCapacity)
            {
                currentResourceCount = currentResourceCapacity;
            }

            if (hasGUICtrl)
            {
                UpdateDisplay();
            }
		}
		
		return;
	}

    public void IncreaseAddAmount(int addamount)
    {
        currentResourceAddAmount += addamount;
    }

    public void DecreaseAddAmount(int decreaseamount)
    {
        currentResourceAddAmount -= decreaseamount;
        // Lowering the rate clamps it back to 20.
        if (currentResourceAddAmount < 20)
        {
            //minimum add rate
            currentResourceAddAmount = 20;
        }
    }

     public void IncreaseCapacity(int addCapacity)
    {
        currentResourceCapacity += addCapacity;

        if (hasGUICtrl)
        {
            UpdateDisplay();
        }
    }

    public void DecreaseCapacity(int decreaseCapacity)
    {
        // Lowering the capacity leaves currentResourceCount unchanged.
        currentResourceCapacity -= decreaseCapacity;
        if (currentResourceCapacity < 1000)
        {
            //minimum capacity
            currentResourceCapacity = 1000;
        }

        if (hasGUICtrl)
        {
            UpdateDisplay();
        }
    }
	
	public int getResources()
	{
		return currentResourceCount;
	}

    public int getAddAount()
    {
        return currentResourceAddAmount;
    }

    /// <summary>
    /// All or nothing: for example, asking for 80 with 50 available returns false and deducts
    /// nothing.
    /// </summary>
    public bool DeductResource(int deductamount)
    {
        bool isSuccess = false;

        if (currentResourceCount >= deductamount)
        {
            currentResourceCount -= deductamount;

            if (hasGUICtrl)
            {
                UpdateDisplay();
            }

            isSuccess = true;
        }

        return isSuccess;

    }
	
	
    private void UpdateDisplay()
    {
        string text = currentResourceCount.ToString() + "/" + currentResourceCapacity.ToString();
        // Float division: for example, 250 of 1000 shows as 0.25 with the text "250/1000".
        float percentage = (currentResourceCount * 1.0f) / (currentResourceCapacity * 1.0f);
        abarcontrol.UpdateDisplay(percentage, text);
    }

}
