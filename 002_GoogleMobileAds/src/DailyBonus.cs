using UnityEngine;
using System.Collections.Generic;

public class DailyBonus : MonoBehaviour 
{
	[SerializeField]
	private FadeGroup mainGroup;
	[SerializeField]
	private FadeGroup dailyBonus;
	
	[SerializeField]
	private List<CanvasGroup> days;
	
	private int bonusID;
	
	private void Start()
	{
		// Only the day of the month is saved, so crossing into a new month or skipping whole
		// months is not seen as elapsed time.
		int lastDay = PlayerPrefs.GetInt("LastDay");
		
		if (lastDay == 0)
		{
			lastDay = System.DateTime.Now.Day;
			PlayerPrefs.SetInt("LastDay", lastDay);
		}

		int difference = System.DateTime.Now.Day - lastDay;
		// The absolute value keeps a month rollover from going negative; for example the 2nd after
		// the 30th gives 28.
		difference = Mathf.Abs(difference);
		difference = Mathf.Clamp(difference, 0, 5);
		
		// A gap of 5 or more days resets the streak to day 1 and restarts the count from today.
		if (difference > 4)
		{
			difference = 0;
			lastDay = System.DateTime.Now.Day;
			PlayerPrefs.SetInt("LastDay", lastDay);
		}
		
		// bonusID runs from 1 to 5, and that many day slots are lit, so days needs at least 5
		// entries.
		bonusID = difference + 1;
		for(int i = 0; i < bonusID; i++)
		{
			days[i].alpha = 1;
		}
	}
	
	public void Complete()
	{
		int day = PlayerPrefs.GetInt("LastDayGet");
		
		// At most one claim per day of the month; a claim on the same day number a month later is
		// refused.
		if (System.DateTime.Now.Day != day)
		{
			PlayerPrefs.SetInt("LastDayGet", System.DateTime.Now.Day);
			
			switch(bonusID)
			{
				case 1:
				PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 100);
				break;
				case 2:
				PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 300);
				break;
				case 3:
				PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 500);
				break;
				case 4:
				PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 1000);
				break;
				case 5:
				PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 1000);
				break;
			}
		}
		
		dailyBonus.Fade();
		mainGroup.UnFade();
	}
}
