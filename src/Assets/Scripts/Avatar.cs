/*
 * Draws a portrait in layers from nine small IDs that pack into one int seed, so a face is stored
 * as a number and rebuilt from it. MakeSeed draws the IDs from a System.Random, so GetSeedForBoard
 * and GetSeedForFinance give a club the same faces every time. SetFromSeed unpacks the IDs and
 * calls Redraw, which loads each layer through AvatarManager.Instance and tints it. Each setter
 * changes one ID and redraws, and GetSeed repacks the current IDs. Update blinks the mouth while
 * Speak(true) is on.
 */
using UnityEngine;
using UnityEngine.UI;

// A person's portrait drawn in layers from one int seed.
// Seed bits: 0 gender, 1-4 face, 5 age, 6-9 skin colour, 10-15 hair style, 16-18 accessory,
// 19-22 hair colour, 23-27 facial hair, 28-30 clothes.
public class Avatar : MonoBehaviour
{
    /// <summary>
    /// Seconds per mouth toggle while speaking, which is about six or seven toggles a second.
    /// </summary>
    private const float MouthFrameTime = 0.15f;

    [SerializeField]
    private Image _headImage;
    [SerializeField]
    private Image _faceImage;
    [SerializeField]
    private Image _mouthImage;
    [SerializeField]
    private Image _hairImage;
    [SerializeField]
    private Image _facialHairImage;
    [SerializeField]
    private Image _accessoryImage;
    [SerializeField]
    private Image _clothesImage;
    [SerializeField]
    private Image _kitTrimImage;

    public int _genderID;
    public int _faceID;
    public int _ageID;
    public int _skinColorID;
    public int _hairStyleID;
    public int _accessoryID;
    public int _hairColorID;
    public int _facialHairID;
    public int _clothesID;

    private bool _speaking;
    private float _mouthTimer;

    public static int GetRandomSeed(int gender, int persona)
    {
        return MakeSeed(new System.Random(Random.Range(0, int.MaxValue)), gender, persona);
    }

    public static int GetSeedForBoard(Club club)
    {
        // Board faces use even seeds (ClubID * 2) and finance faces use odd ones, so a club's two
        // officials differ but never change; a null club gives seed 0.
        return GetSeedForBoard(club != null ? club.ClubID * 2 : 0);
    }

    public static int GetSeedForBoard(int seed)
    {
        return MakeSeed(new System.Random(seed), 3, 3);
    }

    public static int GetSeedForFinance(Club club)
    {
        return MakeSeed(new System.Random(club != null ? club.ClubID * 2 + 1 : 1), 3, 1);
    }

    // gender 0 male, 1 female, anything else either; persona 0 player, 1 staff, 2 user, 3 elder (coach, board)
    private static int MakeSeed(System.Random random, int gender, int persona)
    {
        // Any other gender, such as the 3 that the board and finance seeds pass, is drawn at
        // random.
        if (gender != 0 && gender != 1)
        {
            gender = random.Next(2);
        }

        int age = persona == 0 ? 0 : persona == 3 ? 1 : random.Next(2);
        // Facial hair goes only to men, on a coin flip, and then takes a style from 1 up. Because
        // && short-circuits, women skip that draw, so the later draws differ by gender. Any change
        // to the order or number of draws changes every face built from a fixed seed.
        int facialHair = gender == 0 && random.Next(2) == 0 ? random.Next(1, AvatarManager.FacialHairCount) : 0;
        int accessory = persona != 0 && random.Next(3) == 0 ? random.Next(1, AvatarManager.AccessoryCount) : 0;

        return Pack(gender, random.Next(AvatarManager.FaceCount(gender)), age, random.Next(AvatarManager.SkinColorCount),
            random.Next(AvatarManager.HairCount(gender)), accessory, random.Next(AvatarManager.HairColorCount), facialHair,
            random.Next(AvatarManager.ClothesCount));
    }

    private static int Pack(int gender, int face, int age, int skinColor, int hairStyle, int accessory, int hairColor, int facialHair, int clothes)
    {
        // Masks cut each value to its field width (a hair style of 70 keeps 70 & 0x3F = 6), and
        // bit 31 stays clear, so seeds are never negative. Example: gender 1, face 3, skin 2, hair
        // 5, hair colour 1, clothes 4 and the rest 0 give 1 + 6 + 128 + 5120 + 524288 + 1073741824
        // = 1074271367.
        return (gender & 0x1) | (face & 0xF) << 1 | (age & 0x1) << 5 | (skinColor & 0xF) << 6 | (hairStyle & 0x3F) << 10
            | (accessory & 0x7) << 16 | (hairColor & 0xF) << 19 | (facialHair & 0x1F) << 23 | (clothes & 0x7) << 28;
    }

    public int GetSeed()
    {
        return Pack(_genderID, _faceID, _ageID, _skinColorID, _hairStyleID, _accessoryID, _hairColorID, _facialHairID, _clothesID);
    }

    public void SetFromSeed(int seed)
    {
        _genderID = seed & 0x1;
        _faceID = (seed >> 1) & 0xF;
        _ageID = (seed >> 5) & 0x1;
        _skinColorID = (seed >> 6) & 0xF;
        _hairStyleID = (seed >> 10) & 0x3F;
        _accessoryID = (seed >> 16) & 0x7;
        _hairColorID = (seed >> 19) & 0xF;
        _facialHairID = (seed >> 23) & 0x1F;
        _clothesID = (seed >> 28) & 0x7;
        Redraw();
    }

    public void Randomize(int genderID, int personaKind)
    {
        SetFromSeed(GetRandomSeed(genderID, personaKind));
    }

    public void SetGender(int gender)
    {
        _genderID = gender;
        // Only male facial hair is drawn, so any other gender clears it.
        if (gender != 0)
        {
            _facialHairID = 0;
        }
        Redraw();
    }

    public void SetAge(int age)
    {
        _ageID = age;
        Redraw();
    }

    // female faces come 8 to an age: the second eight are the older faces
    public void SetFace(int face)
    {
        // Example: female face 11 sets age 1 and keeps 11 % 8 = 3, while male indices wrap at 16
        // and leave the age alone.
        if (_genderID == 1 && face >= AvatarManager.FaceCount(1))
        {
            _ageID = 1;
        }
        _faceID = face % AvatarManager.FaceCount(_genderID);
        Redraw();
    }

    public void SetFacialHair(int facialHair)
    {
        _facialHairID = facialHair;
        Redraw();
    }

    public void SetHair(int hairStyle)
    {
        _hairStyleID = hairStyle;
        Redraw();
    }

    public void SetAccessory(int accessory)
    {
        _accessoryID = accessory;
        Redraw();
    }

    public void SetSkinColor(int skinColor)
    {
        _skinColorID = skinColor;
        Redraw();
    }

    public void SetHairColor(int hairColor)
    {
        _hairColorID = hairColor;
        Redraw();
    }

    public void SetClothes(int clothes)
    {
        _clothesID = clothes;
        Redraw();
    }

    public void SetPlayerClothes(int kitStyle, Color color1, Color color2)
    {
        // A later Redraw, which every setter calls, puts the plain clothes back in white and hides
        // the trim, so this must come after the other setters.
        AvatarManager.Instance.SetKit(_clothesImage, _kitTrimImage, kitStyle, _genderID);
        _clothesImage.color = color1;
        _kitTrimImage.color = color2;
    }

    public void SetNullAvatar()
    {
        // This also stops the mouth blinking and hides it, because the mouth is not among the
        // layers below.
        Speak(false);
        _headImage.enabled = false;
        _faceImage.enabled = false;
        _hairImage.enabled = false;
        _facialHairImage.enabled = false;
        _accessoryImage.enabled = false;
        _clothesImage.enabled = false;
        _kitTrimImage.enabled = false;
    }

    public void Speak(bool speaking)
    {
        _speaking = speaking;
        _mouthTimer = 0f;
        _mouthImage.enabled = false;
    }

    private void Update()
    {
        if (_speaking)
        {
            _mouthTimer += Time.deltaTime;
            if (_mouthTimer >= MouthFrameTime)
            {
                _mouthTimer = 0f;
                _mouthImage.enabled = !_mouthImage.enabled;
            }
        }
    }

    private void Redraw()
    {
        AvatarManager manager = AvatarManager.Instance;
        Color skinColor = AvatarManager.GetSkinColor(_skinColorID);
        Color hairColor = AvatarManager.GetHairColor(_hairColorID);

        // Re-enables the layers SetNullAvatar hid; AvatarManager sets whether facial hair and the
        // accessory show, and the trim stays off until SetPlayerClothes.
        _headImage.enabled = true;
        _faceImage.enabled = true;
        _hairImage.enabled = true;
        _clothesImage.enabled = true;
        _kitTrimImage.enabled = false;

        manager.SetHead(_headImage, _genderID);
        manager.SetFace(_faceImage, _faceID, _genderID, _ageID);
        manager.SetHair(_hairImage, _hairStyleID, _genderID);
        manager.SetFacialHair(_facialHairImage, _facialHairID, _genderID);
        manager.SetAccessory(_accessoryImage, _accessoryID);
        manager.SetClothes(_clothesImage, _clothesID, _genderID);

        _headImage.color = skinColor;
        _mouthImage.color = skinColor;
        _hairImage.color = hairColor;
        _facialHairImage.color = hairColor;
        _clothesImage.color = Color.white;
    }
}
