/*
 * Loads avatar, badge, flag, trophy and logo sprites from Resources by path, and holds the size of
 * each avatar part range. One instance lives across scenes as Instance, which Avatar uses to draw.
 * The static counts and colour lookups need no instance; they bound the random draws and the
 * editor's paging. Paths join a gender folder, a part name and an index taken modulo its count, so
 * an index past the end wraps around.
 */
using UnityEngine;
using UnityEngine.UI;

// Holds the art for avatars, badges, flags, trophies and the logo, and the counts the avatar editor pages through.
public class AvatarManager : MonoBehaviour
{
    public static AvatarManager Instance;

    /// <summary>
    /// Every count fits its seed field in Avatar: 16 faces in 4 bits, 64 hairs in 6, 32 facial
    /// hairs in 5, and 8 accessories and 8 clothes in 3 each.
    /// </summary>
    public const int MaleFaceCount = 16;
    public const int FemaleFaceCount = 8;
    public const int MaleHairCount = 64;
    public const int FemaleHairCount = 32;
    public const int FacialHairCount = 32;
    public const int AccessoryCount = 8;
    public const int ClothesCount = 8;

    /// <summary>
    /// There are eight skin tints and ten hair tints; their lengths are SkinColorCount and
    /// HairColorCount, and both fit a 4-bit seed field.
    /// </summary>
    private static readonly Color[] SkinColors =
    {
        new Color(1f, 0.87f, 0.77f),
        new Color(0.96f, 0.78f, 0.64f),
        new Color(0.89f, 0.69f, 0.53f),
        new Color(0.78f, 0.57f, 0.41f),
        new Color(0.64f, 0.45f, 0.31f),
        new Color(0.5f, 0.34f, 0.23f),
        new Color(0.38f, 0.25f, 0.17f),
        new Color(0.27f, 0.18f, 0.12f)
    };

    private static readonly Color[] HairColors =
    {
        new Color(0.1f, 0.08f, 0.07f),
        new Color(0.25f, 0.16f, 0.1f),
        new Color(0.42f, 0.27f, 0.15f),
        new Color(0.6f, 0.43f, 0.26f),
        new Color(0.87f, 0.74f, 0.47f),
        new Color(0.95f, 0.88f, 0.65f),
        new Color(0.72f, 0.32f, 0.13f),
        new Color(0.5f, 0.18f, 0.12f),
        new Color(0.6f, 0.6f, 0.6f),
        new Color(0.9f, 0.9f, 0.9f)
    };

    public static int SkinColorCount
    {
        get { return SkinColors.Length; }
    }

    public static int HairColorCount
    {
        get { return HairColors.Length; }
    }

    public void Awake()
    {
        // The first instance survives scene loads and any later copy destroys itself, so Instance
        // stays the first one.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            return;
        }
        Destroy(gameObject);
    }

    // faces for one age
    public static int FaceCount(int genderID)
    {
        return genderID == 0 ? MaleFaceCount : FemaleFaceCount;
    }

    public static int HairCount(int genderID)
    {
        return genderID == 0 ? MaleHairCount : FemaleHairCount;
    }

    public static Color GetSkinColor(int index)
    {
        // The index wraps: skin 9 gives entry 9 % 8 = 1.
        return SkinColors[index % SkinColors.Length];
    }

    public static Color GetHairColor(int index)
    {
        return HairColors[index % HairColors.Length];
    }

    // faces of both ages, young then old
    public int GetFaceCount(int genderID)
    {
        // Doubled because the editor pages through both ages; Avatar.SetFace turns a female index
        // of 8 or more into age 1.
        return FaceCount(genderID) * 2;
    }

    public int GetHairCount(int genderID)
    {
        return HairCount(genderID);
    }

    public int GetClothesCount(int genderID)
    {
        return ClothesCount;
    }

    public int GetAccessoryCount()
    {
        return AccessoryCount;
    }

    public int GetFacialHairCount()
    {
        return FacialHairCount;
    }

    private static string GenderFolder(int genderID)
    {
        return genderID == 0 ? "Avatar/Male/" : "Avatar/Female/";
    }

    private static Sprite Load(string path)
    {
        // Resources.Load gives null when no sprite has that path, which leaves the Image blank.
        return Resources.Load<Sprite>(path);
    }

    public void SetHead(Image img, int genderID)
    {
        img.sprite = Load(GenderFolder(genderID) + "Head");
    }

    public void SetFace(Image img, int faceIndex, int genderID, int age)
    {
        // Example: gender 1, face 11 and age 1 load Avatar/Female/Face_1_3.
        img.sprite = Load(GenderFolder(genderID) + "Face_" + age + "_" + faceIndex % FaceCount(genderID));
    }

    public void SetHair(Image img, int hairIndex, int genderID)
    {
        img.sprite = Load(GenderFolder(genderID) + "Hair_" + hairIndex % HairCount(genderID));
    }

    // index 0 is none; women have none
    public void SetFacialHair(Image img, int index, int genderID)
    {
        // Hidden for women and for index 0 or any multiple of 32, but the male sprite is assigned
        // either way.
        img.enabled = genderID == 0 && index % FacialHairCount != 0;
        img.sprite = Load("Avatar/Male/FacialHair_" + index % FacialHairCount);
    }

    // index 0 is none
    public void SetAccessory(Image img, int index)
    {
        img.enabled = index % AccessoryCount != 0;
        img.sprite = Load("Avatar/Accessory_" + index % AccessoryCount);
    }

    public void SetClothes(Image img, int index, int genderID)
    {
        img.sprite = Load(GenderFolder(genderID) + "Clothes_" + index % ClothesCount);
    }

    // kit style 0 unpicked, 1 plain, 2 and up the club kit designs (goalkeepers wear 2)
    public void SetKit(Image kit, Image trim, int kitStyle, int genderID)
    {
        kit.enabled = true;
        trim.enabled = true;
        kit.sprite = Load(GenderFolder(genderID) + "Kit_" + kitStyle);
        trim.sprite = Load(GenderFolder(genderID) + "KitTrim_" + kitStyle);
    }

    public Sprite GetCompetitionBadge(int index)
    {
        return Load("Badges/Competition_" + index);
    }

    public void GetClubBadge(int index, out Sprite background, out Sprite foreground)
    {
        background = Load("Badges/Club_" + index + "_Background");
        foreground = Load("Badges/Club_" + index + "_Foreground");
    }

    public void SetCountryBadge(int country, Image img)
    {
        // The file name is the Country enum's name for the number.
        img.sprite = Load("Flags/" + (Country)country);
    }

    // Country.Max is Europe: tier 1 the Champions League, tier 2 the Europa League
    public void SetTrophy(Country country, bool playoff, int tier, Image img, Image plinth)
    {
        // The sprite is named Trophies/<country>_<tier>, with _Playoff added for playoff trophies
        // and _Plinth for the plinth; a null plinth Image is skipped.
        string name = "Trophies/" + country + "_" + tier + (playoff ? "_Playoff" : "");
        img.sprite = Load(name);
        if (plinth != null)
        {
            plinth.sprite = Load(name + "_Plinth");
        }
    }

    public Sprite GetLogo()
    {
        return Load("Logo");
    }
}
