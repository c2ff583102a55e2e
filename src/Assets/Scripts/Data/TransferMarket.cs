/*
 * Data types for the transfer market: search filters, club search requests, offers, bid state,
 * transfer history entries and shortlist entries. Classes marked with
 * JsonObject(MemberSerialization.OptIn) serialize only their [JsonProperty] fields. Their Club and
 * Player references are therefore not saved, and each is paired with a saved ID field. After
 * loading, those references are null until something resolves them from the IDs.
 */
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using UnityEngine;

public class PlayerFilter
{
    public string _name = string.Empty;
    public PlayingPosition _playingPosition = PlayingPosition.None;
    public PlayStyle _playStyle = PlayStyle.max;
    public int _minAge = 0;
    public int _maxAge = 100;
    public int _minRating = 0;
    public int _maxRating = 100;
    public int shortlistedBy = -1;
    public PlayerFilterStatus _status;
    public int sortOrder = 0;
    public bool _interested = true;
    public bool transferWindowNotShortlist = true;
}
    
/// <summary>
/// Only the ID of the requesting club is saved; _requestee is not.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class PlayerSearchRequest 
{
    [JsonProperty]
    public PlayingPosition _position;
    [JsonProperty]
    public PlayingPosition _backupPosition;
    [JsonProperty]
    public TransferPrio _requestPriority;
    [JsonProperty]
    public int _minRating;
    [JsonProperty]
    public int _targetRating;
    [JsonProperty]
    public int _maxPrice;
    [JsonProperty]
    public int _requestID;
    [JsonProperty]
    public int _requesteeID;
    public Club _requestee;
    [JsonProperty]
    public int _searchDuration;
    [JsonProperty]
    public bool _active;
    [JsonProperty]
    public bool _considerLoans;

    /// <summary>
    /// Json.NET calls this public parameterless constructor when deserializing, so loading does not
    /// draw a new request ID.
    /// </summary>
    public PlayerSearchRequest()
    {
      
    }

    /// <summary>
    /// requestee must be non-null because its ClubID is read. _searchDuration and _considerLoans
    /// keep their defaults of 0 and false. Each call takes a fresh ID from
    /// TransferMarket.GetNextRequestID.
    /// </summary>
    public PlayerSearchRequest(Club requestee, PlayingPosition pos, PlayingPosition backup, TransferPrio prio, int minRating, 
                                            int targetRating, int maxPrice)
    {
        _requestee = requestee;
        _requesteeID = requestee.ClubID;
        _position = pos;
        _backupPosition = backup;
        _targetRating = targetRating;
        _minRating = minRating;
        _maxPrice = maxPrice;
        _requestPriority = prio;
        _requestID = TransferMarket.GetNextRequestID();
        _active = true;
    }
}
    
[JsonObject(MemberSerialization.OptIn)]
public class PlayerOfferList
{
    /// <summary>
    /// Not serialized; only the offers list is saved.
    /// </summary>
    public Player offeree;

    [JsonProperty]
    public List<PlayerTransferOffer> offers = new List<PlayerTransferOffer>();
}

public class PlayerBidDetails
{
    public PlayerBidState state;
    public System.DateTime timeStamp;
    public int fee;
    public int numBids;
}

[JsonObject(MemberSerialization.OptIn)]
public class TransferHistory : IListData
{
    [JsonProperty]
    public int playerID;
    public Player player;
    [JsonProperty]
    public DateTime timeStamp;
    [JsonProperty]
    public int fromClubID;
    public Club from;
    [JsonProperty]
    public int toClubID;
    public Club to;
    [JsonProperty]
    public int fee;
    [JsonProperty]
    public int playerAvatar;
    [JsonProperty]
    public string playerName;
    [JsonProperty]
    public string playerRole;
    /// <summary>
    /// transferPlayer must be non-null. A null club is stored as ID -1, so a transfer with no
    /// source club saves fromClubID = -1 and a null from.
    /// </summary>
    public void AddTransfer (Player transferPlayer, DateTime transferDate, Club transferFrom, Club transferTo, int transferFee)
    {
        playerID = transferPlayer._pID;
        player = transferPlayer;
        timeStamp = transferDate;
        if (transferFrom != null)
        {
            fromClubID = transferFrom.ClubID;
        }
        else
        {
            fromClubID = -1;
        }
        from = transferFrom;
        if (transferTo != null)
        {
            toClubID = transferTo.ClubID;
        }
        else
        {
            toClubID = -1;
        }

        to = transferTo;
        fee = transferFee;

        // Copies the avatar, name and role into saved fields, so a loaded entry can show them
        // while player is still unset.
        playerAvatar = player._avatarID;
        playerName = player.PlayerName;
        playerRole = player.GetRoleString();
    }
}

public class ShortlistInfo : IListData
{
    public StaffType listedBy;
    public System.DateTime timeStamp;

    public void AddShortlist(StaffType staffType, System.DateTime shortlistDate)
    {
        listedBy = staffType;
        timeStamp = shortlistDate;
    }
}

/// <summary>
/// Only the linked request ID, club ID and wage are saved; _linkedRequest and _club are null after
/// loading.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class PlayerTransferOffer
{
    [JsonProperty]
    public int _linkedRequestID;
    public PlayerSearchRequest _linkedRequest;
    [JsonProperty]
    public int _clubID;
    public Club _club;
    [JsonProperty]
    public int _wageAmount;
}
