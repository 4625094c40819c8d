/*
 * Checks that UserSaving keeps data on disk: with GAME_DATA_PATH set to a fresh folder, the first
 * Load writes save.xml, saved values come back after the in-memory copy is dropped, and Load(true)
 * gives a GhostAlpha of 0.5.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
	public class SaveTests
	{
		[Fact]
		public void FirstLoadWritesANewSaveAndLaterLoadsReadItBack()
		{
			string folder = HostRun.NewDataFolder();
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
			UserSaving.Initialize();

			UserSaving.Load(false);
			Assert.True(File.Exists(Path.Combine(folder, "save.xml")));
			UserSaving.GameSaveData.GhostAlpha = 0.25f;
			UserSaving.GameSaveData.HighScores[7] = 1500;
			UserSaving.Save();

			UserSaving.GameSaveData = null;
			UserSaving.Load(false);
			Assert.Equal(0.25f, UserSaving.GameSaveData.GhostAlpha);
			// The 1500 stored above reads back as 1.5.
			Assert.Equal(1.5f, UserSaving.GameSaveData.GetHighScoreFloats()[7]);

			UserSaving.Load(true);
			Assert.Equal(0.5f, UserSaving.GameSaveData.GhostAlpha);
		}
	}
}
