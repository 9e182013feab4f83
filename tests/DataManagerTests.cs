/*
 * Checks that dataManager keeps one profile per save slot in PlayerPrefs. A new profile starts
 * with 200 RP and level 0, and clearing the slot empties it again. RP and level changes go to the
 * slot set in CurrentSlot.
 */
using UnityEngine;
using Xunit;

public class DataManagerTests
{
	[Fact]
	public void ProfileIsCreatedReadBackAndCleared()
	{
		dataManager data = Scene.Start();
		Assert.True(data.isProfileNew(1));

		data.createNewProfile(1, "Ace");
		Assert.Equal("Ace", data.getPlayerName(1));
		Assert.Equal(200, data.getPlayerRP(1));
		Assert.Equal(0, data.getPlayerUnlockedLvl(1));
		Assert.False(data.isProfileNew(1));

		data.clearSaveSlot(1);
		Assert.True(data.isProfileNew(1));
		Assert.Equal("", data.getPlayerName(1));
	}

	[Fact]
	public void RewardPointsAndLevelFollowTheCurrentSlot()
	{
		dataManager data = Scene.Start();
		data.createNewProfile(2, "Bee");
		data.CurrentSlot = 2;

		data.addRP(50);
		data.deductRP(100);
		// 200 from the new profile, plus 50, minus 100.
		Assert.Equal(150, data.getPlayerRP(2));
		data.deductRP(200);
		Assert.Equal(-50, PlayerPrefs.GetInt("playerRP_2"));

		data.UnlockPlayerLvl();
		Assert.Equal(1, data.getPlayerUnlockedLvl(2));
		Assert.Equal(0, data.getPlayerUnlockedLvl(0));
	}
}
