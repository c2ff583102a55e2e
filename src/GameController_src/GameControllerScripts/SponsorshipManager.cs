using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Sponsor
{
    public Sprite logo;
    public string name;

    public string agentName;
    public int agentAvatar;
}

public class SponsorshipManager : MonoBehaviour
{
    public static SponsorshipManager Instance;

    public Sponsor[] sponsors;

    public const int stadiumAdvertisers = 8;

    const int sponsorshipTypeCount = 6;
    const int premiumAdvertisingTypeCount = 2;

    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            Instance.Initialise();
            return;
        }
        Destroy(gameObject);
    }

    void Initialise()
    {
    }

    // get a random logo that doesnt match anything on the supplied list
    public static int GenerateRandomSponsor(int[] excludeList)
    {
        int availableSponsors = 0;

        // first generate a list of all sponsors
        bool[] availableSponsorsBools = new bool[Instance.sponsors.Length];
        for (int i = 0; i < availableSponsorsBools.Length; i++)
        {
            availableSponsorsBools[i] = true;
            availableSponsors++;
        }

        // then in excludeList, disable any that are in the excludelist
        for (int a = 0; a < excludeList.Length; a++)
        {
            if (excludeList[a] != -1 && availableSponsorsBools[excludeList[a]])
            {
                availableSponsorsBools[excludeList[a]] = false;
                availableSponsors--;
            }
        }

        // now pick one out of the list
        int pick = UnityEngine.Random.Range(0, availableSponsors);
        int counter = 0;
        for (int i = 0; i < Instance.sponsors.Length; i++)
        {
            if (!availableSponsorsBools[i])
                continue;

            if (pick == counter)
                return i;
            else
                counter++;
        }

        // just in case something goes wrong
        return -1;
    }

    //get a random logo based on an entire club
    public static int GenerateRandomSponsor(Club club)
    {
        int[] excludeList = new int[sponsorshipTypeCount + stadiumAdvertisers + premiumAdvertisingTypeCount];

        for (int i = 0; i < sponsorshipTypeCount; i++)
        {
            excludeList[i] = club._financeController.GetSponsor((SponsorshipType)i);
        }

        for (int i = 0; i < stadiumAdvertisers; i++)
        {
            excludeList[i + sponsorshipTypeCount] = club._financeController.GetStadiumAdvertiser(i);
        }

        for (int i = 0; i< premiumAdvertisingTypeCount; i++)
        {
            excludeList[i + sponsorshipTypeCount + stadiumAdvertisers] = club._financeController.GetPremiumStadiumAdvertiser((PremiumAdvertisingType)i);
        }

        return GenerateRandomSponsor(excludeList);
    }

    // get a random sponsor based on an entire club, that is NOT the last logo supplied
    public static int GetNextRandomSponsor(Club club, int lastSponsor)
    {
        int attemptsLeft = UnityEngine.Random.Range(1, 4);

        bool overriddenSponsorType = false;
        while (!overriddenSponsorType)
        {
            //always increment the last sponsor checked - if we have not found one that has not been used
            lastSponsor++;

            if (lastSponsor == SponsorshipManager.Instance.sponsors.Length)
            {
                //start loop back around
                lastSponsor = 0;
            }

            //Now check to see if this random selected type is not used by the club already
            bool sponsorAvailable = true;
            for (int x = 0; x < sponsorshipTypeCount; x++)
            {
                if (lastSponsor == club._financeController.GetSponsor((SponsorshipType)x))
                {
                    sponsorAvailable = false;
                    break;
                }
            }

            for (int i = 0; i < stadiumAdvertisers; i++)
            {
                if (lastSponsor == club._financeController.GetStadiumAdvertiser(i))
                {
                    sponsorAvailable = false;
                    break;
                }
            }

            for (int i = 0; i < premiumAdvertisingTypeCount; i++)
            {
                if (lastSponsor == club._financeController.GetPremiumStadiumAdvertiser((PremiumAdvertisingType)i))
                {
                    sponsorAvailable = false;
                    break;
                }
            }

            //If we found a available sponsor checker then store its id
            if (sponsorAvailable)
            {
                //keep going through the checks until we have gone through the right number of iterations
                if (attemptsLeft == 1)
                    return lastSponsor;
                else
                    attemptsLeft--;
            }
        }

        //failsafe
        return 0;
    }

    // a bunch of methods to return the correct information for each sponsor ID
    public static Sprite GetSponsorImage(int sponsor)
    {
        if (sponsor < Instance.sponsors.Length)
        {
            return Instance.sponsors[sponsor].logo;
        }
        return null;
    }

    public static string GetSponsorName(int sponsor)
    {
        if (sponsor < Instance.sponsors.Length)
        {
            return Instance.sponsors[sponsor].name;
        }
        return null;
    }

    public static string GetSponsorAgentName(int sponsor)
    {
        if (sponsor < Instance.sponsors.Length)
        {
            return Instance.sponsors[sponsor].agentName;
        }
        return null;
    }

    public static int GetSponsorAgentAvatar(int sponsor)
    {
        if (sponsor < Instance.sponsors.Length)
        {
            return Instance.sponsors[sponsor].agentAvatar;
        }
        return 0;
    }

    public static string GetSponsorShipTypeString(int sponsorshipType)
    {
        return GetSponsorShipTypeString((SponsorshipType)sponsorshipType);
    }

    public static string GetSponsorShipTypeString(SponsorshipType sponsorshipType)
    {
        switch (sponsorshipType)
        {
            case SponsorshipType.Kit:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.KitSponsor);
            case SponsorshipType.ShirtS:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.ShirtSponsor);
            case SponsorshipType.Partner1:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.PrimaryPartner);
            case SponsorshipType.Partner2:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.SecondaryPartner);
            case SponsorshipType.Partner3:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.RegionalPartner);
            case SponsorshipType.NamingRights:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.StadiumNamingRights);
            default:
                return "";
        }
    }

    public static string GetPremiumAdTypeString(PremiumAdvertisingType premiumAdvertisingType)
    {
        switch (premiumAdvertisingType)
        {
            case PremiumAdvertisingType.ScoreboardPartner:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.scoreboardPartner);
            case PremiumAdvertisingType.DigitalPartner:
                return Utils.StringFormat(I2.Loc.ScriptLocalization.digitalSponsor);
            default:
                return "";
        }
    }
}
