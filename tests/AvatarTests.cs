/*
 * Tests the avatar editor as reached from the hub. The helpers open the editor for a staff member
 * through the club overview, press the hair tab, list the hair style previews and pick one by
 * switching its toggle on and calling its handler. One test edits the coach's avatar, saves and
 * relaunches, then checks the stored avatar ID and the reopened editor. The others check a woman's
 * hair and face pages and the board's seed.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AvatarTests : IDisposable
{
	readonly TestGame _game = new TestGame("AvatarTests");

	public void Dispose()
	{
		_game.Dispose();
	}

	// In the hub, the avatar editor as the player opens it: the club overview's staff editor, then the staff member
	// pressed (-1: the user himself)
	static CreateAvatar_Panel OpenEditor(int staffMember)
	{
		ClubOverviewPanel overview = PanelManager.Instance.GetComponentsInChildren<ClubOverviewPanel>(true).First(p => p.name == "Board - Club Overview");
		overview.BringIn();
		overview.OnEditStaff();
		PanelManager.Instance.staffEditorPanel.OnClickStaffMember(staffMember);
		CreateAvatar_Panel editor = PanelManager.Instance.avatarEditorPopUp;
		Assert.True(editor.IsActive());
		return editor;
	}

	// The editor's hair tab pressed
	static HairOptions_Panel HairPage(CreateAvatar_Panel editor)
	{
		HairOptions_Panel hairPage = editor._optionsPanels.OfType<HairOptions_Panel>().Single();
		hairPage._panelTab.isOn = true;
		hairPage.TogglePressed();
		return hairPage;
	}

	static HairPreview[] HairStyles(HairOptions_Panel hairPage)
	{
		// The true argument includes inactive children, so the page's own _hairPrefab would be
		// counted unless it is filtered out.
		return hairPage.GetComponentsInChildren<HairPreview>(true).Where(p => p != hairPage._hairPrefab).ToArray();
	}

	static void Pick(HairPreview preview)
	{
		preview.GetComponentInChildren<Toggle>(true).isOn = true;
		preview.TogglePressed();
	}

	[Fact]
	public void AnAvatarEditedForAStaffMemberIsKeptWithHimThroughASave()
	{
		Club club = TestGame.StartCareer(c => true);
		int coachID = club.GetStaffMember(StaffType.Coach).StaffID;
		CreateAvatar_Panel editor = OpenEditor((int)StaffType.Coach);
		HairPreview[] hairStyles = HairStyles(HairPage(editor));
		Assert.Equal(AvatarManager.Instance.GetHairCount(editor._avatarPreview._genderID), hairStyles.Length);
		Pick(hairStyles[5]);
		editor.SetSkinColor(3);
		editor.OnEndEdit();
		Assert.False(editor.IsActive());

		// saved, and the game launched again
		DataManager.Instance.SaveGame();
		TestGame.Relaunch();
		Staff coach = DataManager.Instance.Staff.Find(s => s.StaffID == coachID);
		// The avatar ID is read as packed bits: the hair style sits in bits 10 to 15 (0x3F, 0 to
		// 63), so style 5 is expected there, and the skin colour in bits 6 to 9 (0xF, 0 to 15),
		// where 3 is expected.
		Assert.Equal(5, (coach._avatarID >> 10) & 0x3F);
		Assert.Equal(3, (coach._avatarID >> 6) & 0xF);

		editor = OpenEditor((int)StaffType.Coach);
		Assert.Equal(5, editor._avatarPreview._hairStyleID);
		Assert.True(HairStyles(HairPage(editor))[5].GetComponentInChildren<Toggle>(true).isOn);
	}

	[Fact]
	public void AWomansPagesOfferHerHairStylesAndHerOlderFaces()
	{
		TestGame.StartCareer(c => true);
		CreateAvatar_Panel editor = OpenEditor(-1);

		editor.SetGender(1);
		HairOptions_Panel hairPage = HairPage(editor);
		// A face number past FemaleFaceCount is expected to read as age group 1, face 2.
		editor.SetFace(AvatarManager.FemaleFaceCount + 2);

		Assert.Equal(AvatarManager.FemaleHairCount, HairStyles(hairPage).Length);
		Assert.Equal(1, editor._avatarPreview._ageID);
		Assert.Equal(2, editor._avatarPreview._faceID);
	}

	[Fact]
	public void TheBoardOfAClubAlwaysWearsTheSameFace()
	{
		Club club = new Club { ClubID = 12 };

		// A second Club with the same ClubID gives the same seed, so the seed follows the ID and
		// not the instance.
		Assert.Equal(Avatar.GetSeedForBoard(club), Avatar.GetSeedForBoard(new Club { ClubID = 12 }));
		Assert.NotEqual(Avatar.GetSeedForBoard(club), Avatar.GetSeedForFinance(club));
	}
}
