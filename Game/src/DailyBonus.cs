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
	
	// Days are counted from 1 January of year 1, so months and years pass like any other days.
	private static int Today { get { return (System.DateTime.Today - System.DateTime.MinValue).Days; } }
	
	private void Start()
	{
		int lastDay = PlayerPrefs.GetInt("LastDay");
		
		if (lastDay == 0)
		{
			lastDay = Today;
			PlayerPrefs.SetInt("LastDay", lastDay);
		}

		int difference = Today - lastDay;
		// The absolute value counts the days of a clock set back as passed too.
		difference = Mathf.Abs(difference);
		difference = Mathf.Clamp(difference, 0, 5);
		
		// A gap of 5 or more days resets the streak to day 1 and restarts the count from today.
		if (difference > 4)
		{
			difference = 0;
			lastDay = Today;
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
		
		// At most one claim per day.
		if (Today != day)
		{
			PlayerPrefs.SetInt("LastDayGet", Today);
			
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
