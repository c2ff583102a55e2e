using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AvatarTests
{
	CreateAvatar_Panel _editor;
	HairOptions_Panel _hairPage;

	// The hub's share of the scene: the avatar editor as a pop-up, its hair page in a group of its own,
	// the skin and hair colour toggles as the editor's prefab holds them.
	void BuildScene()
	{
		Engine.Reset();
		Engine.RegisterScene("Avatar Editor", () =>
		{
			new GameObject("AvatarManager").AddComponent<AvatarManager>();
			new GameObject("UIManager").AddComponent<UIManager>();
			PanelManager panelManager = new GameObject("PanelManager").AddComponent<PanelManager>();
			_editor = new GameObject("Avatar Editor").AddComponent<CreateAvatar_Panel>();
			_editor.transform.SetParent(panelManager.transform);
			_hairPage = new GameObject("Hair").AddComponent<HairOptions_Panel>();
			_hairPage.transform.SetParent(_editor.transform);
			_editor._optionsPanels = new AvatarOptions_Panel[] { _hairPage };
			_editor._skinColorToggles = Enumerable.Range(0, AvatarManager.SkinColorCount).Select(i => new GameObject("Skin").AddComponent<Toggle>()).ToArray();
			_editor._hairColorToggles = Enumerable.Range(0, AvatarManager.HairColorCount).Select(i => new GameObject("Hair Colour").AddComponent<Toggle>()).ToArray();
			panelManager.m_panelGroups = new PanelGroup[]
			{
				new PanelGroup { m_groupID = "POPUP", m_panels = new BasePanel[] { _editor } },
				new PanelGroup { m_groupID = "AvatarOptions", m_panels = new BasePanel[] { _hairPage } }
			};
		});
		Engine.LoadScene("Avatar Editor");
		Engine.RunFrames(1);
	}

	HairPreview[] HairStyles()
	{
		return _hairPage.GetComponentsInChildren<HairPreview>(true).Where(p => p != _hairPage._hairPrefab).ToArray();
	}

	static void Pick(HairPreview preview)
	{
		preview.GetComponentInChildren<Toggle>(true).isOn = true;
		preview.TogglePressed();
	}

	[Fact]
	public void AnAvatarEditedForAPlayerIsKeptWithHimThroughASave()
	{
		BuildScene();
		Player player = new Player { PlayerName = "Sam Kerr", Nationality = "English", _avatarID = Avatar.GetRandomSeed(0, 0) };

		PanelManager.Instance.ShowAvatarEditorPopUp(player);
		HairPreview[] hairStyles = HairStyles();
		Pick(hairStyles[5]);
		_editor.SetSkinColor(3);
		_editor.OnEndEdit();

		Player loaded = new Player();
		loaded.Deserialize(player.Serialize(), 0, DataManager.SAVE_VERSION);
		Assert.Equal(AvatarManager.Instance.GetHairCount(0), hairStyles.Length);
		Assert.Equal(5, (loaded._avatarID >> 10) & 0x3F);
		Assert.Equal(3, (loaded._avatarID >> 6) & 0xF);
		Assert.False(_editor.IsActive());

		PanelManager.Instance.ShowAvatarEditorPopUp(loaded);
		Assert.Equal(5, _editor._avatarPreview._hairStyleID);
		Assert.True(hairStyles[5].GetComponentInChildren<Toggle>(true).isOn);
	}

	[Fact]
	public void AWomansPagesOfferHerHairStylesAndHerOlderFaces()
	{
		BuildScene();
		Player player = new Player { PlayerName = "Sam Kerr", Nationality = "English", _avatarID = Avatar.GetRandomSeed(1, 0) };

		PanelManager.Instance.ShowAvatarEditorPopUp(player);
		_editor.SetFace(AvatarManager.FemaleFaceCount + 2);

		Assert.Equal(AvatarManager.FemaleHairCount, HairStyles().Length);
		Assert.Equal(1, _editor._avatarPreview._ageID);
		Assert.Equal(2, _editor._avatarPreview._faceID);
	}

	[Fact]
	public void TheBoardOfAClubAlwaysWearsTheSameFace()
	{
		Club club = new Club { ClubID = 12 };

		Assert.Equal(Avatar.GetSeedForBoard(club), Avatar.GetSeedForBoard(new Club { ClubID = 12 }));
		Assert.NotEqual(Avatar.GetSeedForBoard(club), Avatar.GetSeedForFinance(club));
	}
}
