using System;
using UnityEngine;


namespace Ludo2
{
    /// <summary>
    /// Request module to store the data to be send to the server with the dataSturecuture type
    /// </summary>
    [Serializable]
    public class SocketRequest
    {
        /// <summary>
        /// Typed as object so any of the request records in this file can be assigned here; when
        /// serialized, that record's field names become the payload keys.
        /// </summary>
        public object jsonDataToBeSend; //For struct object type data
        public string plainDataToBeSend; //For Plain text data
        public string emitEvent; //For emitEvent name 
        public string requestDataStructure; //request data sturcutre type while sending the data to the server
    }

    [Serializable]
    public class connect_userdata
    {
        public string userId;
        public string socketId;
    }
/// <summary>
/// response module to recieved the event and data from the server 
/// </summary>
[Serializable]
    public class SocketResponse
    {
        public SocketEvetns eventType; //socket event name 
        /// <summary>
        /// Kept as raw text, so it has to be parsed before its contents can be used.
        /// </summary>
        public string data; // responds from the server for event manager
    }

    /// <summary>
    /// request data to send the user details with the server while joining the game
    /// </summary>
    [Serializable]
    public class JoiningRequestData
    {
        /// <summary>
        /// Every field here is a string, including counts, flags and amounts, so they serialize as
        /// JSON strings such as "4", not as numbers or booleans.
        /// </summary>
        public string userId; // user identification
        public string roomId; //room identification
        public string players; //number of players in the room
        public string color; // color of the player
        public string type; // room type
        public string gameMode; // gamemode name referd from the configuration
        public string value; // amount to generate the value
        public string isFree; // play free moed
        public string playerType; // humaan or computer
        public string tournamentId;
        public string currentRound;
        public string remainingTable;
        /// <summary>
        /// These two keys start with a capital letter. JSON keys follow field names exactly, so
        /// renaming or recasing a field changes what the server receives.
        /// </summary>
        public string RoomType;
        public string RoomTime;

    }

    /// <summary>
    /// Same shape as the first join fields plus tableId, without the tournament and room-time keys.
    /// </summary>
    [Serializable]
    public class PrivateRoomJoinRequest
    {
        public string userId;
        public string roomId;
        public string players;
        public string color;
        public string type;
        public string gameMode;
        public string value;
        public string tableId;
        public string isFree;
        public string playerType;
    }

    /// <summary>
    /// request data while captaing the private room to frend
    /// </summary>
    [Serializable]
    public class RoomCreateRequestData
    {
        public string players; // number of players
        public string gameMode; // gamemode name referd from the configuration
        public string betValue; // value of amount playes wants to bet
        public string roomId; // room id provides in the response of this eevnt
        public string isFree; // provides in the response as free room
        public string playerType; //human or computer
    }

    /// <summary>
    /// data to send while rolling dice
    /// </summary>
    [Serializable]
    public class DiceRequest
    {
        public string isTest; //if the test mode is on
        /// <summary>
        /// An int, so it serializes as a JSON number, unlike the string isTest flag above it.
        /// </summary>
        public int diceNumber; //to set from client to test mode
        public string tableId; // id of the table player joined
        public string userId; // userid of the player rolled the dice
        public string playerType; //human or computer
    }

    /// <summary>
    /// data to send while moveing the token
    /// </summary>
    [Serializable]
    public class TokenMoveRequest
    {
    public string status; // status of tokenmove 
    /// <summary>
    /// An int, so it serializes as a number while the other fields stay strings.
    /// </summary>
    public int tokenIndex; // token number from left to right 
    public string tableId; // id of the table player joined
    public string userId; // userid of the player rolled the dice
    public string playerType; //human or computer
    }

    /// <summary>
    /// request data to send the reconnected call
    /// </summary>
    [Serializable]
    public class ReconnectData
    {
        public string userId; //userid of the player
        public string tableId; // table id where player id jointed
        public string playerType; // prayertype human or computer
    }

/// <summary>
/// all the messaging event its chat type of data payyload while sending the event
/// </summary>
    [Serializable]
    public class SendMessageData
    {
        public string from;
        public string to;
        public string title;
        public string desc;
        public string tableId;
        public string userId;
        public string playerType;
    }
}
