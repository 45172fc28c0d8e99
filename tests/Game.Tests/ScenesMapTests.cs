/*
 * Checks ScenesMap's parent lookup for each listed scene, building the map in every case and
 * confirming that it reports itself built.
 */
using Xunit;

public class ScenesMapTests
{
	// The back button leads to the parent scene in the tree; the root and scenes outside it give NONE.
	[Theory]
	[InlineData(Scenes.TITLE, Scenes.INITDB)]
	[InlineData(Scenes.STREET, Scenes.TITLE)]
	[InlineData(Scenes.HOME, Scenes.STREET)]
	[InlineData(Scenes.FRIENDSHOME, Scenes.HOME)]
	[InlineData(Scenes.CLOSET, Scenes.HOME)]
	[InlineData(Scenes.PHOTOSHOT, Scenes.HOME)]
	[InlineData(Scenes.MINIGAME, Scenes.STREET)]
	[InlineData(Scenes.MINIGAMECLOTHMATCH, Scenes.MINIGAME)]
	[InlineData(Scenes.MINIGAMECOINDROP, Scenes.MINIGAME)]
	[InlineData(Scenes.BOYFRIEND, Scenes.STREET)]
	[InlineData(Scenes.BOYFRIENDMAP, Scenes.STREET)]
	[InlineData(Scenes.JOB, Scenes.STREET)]
	[InlineData(Scenes.SHOP, Scenes.STREET)]
	[InlineData(Scenes.INITDB, Scenes.NONE)]
	[InlineData(Scenes.NONE, Scenes.NONE)]
	[InlineData((Scenes)999, Scenes.NONE)]
	public void BackLeadsToTheParentScene(Scenes scene, Scenes back)
	{
		// Each case calls Build itself, so no case relies on another having run first.
		ScenesMap.Build();
		Assert.True(ScenesMap.isBuilt());
		// The (Scenes)999 case is a value with no enum name, and it must still return NONE rather
		// than throw.
		Assert.Equal(back, ScenesMap.FindParentScenesWithScenes(scene));
	}
}
