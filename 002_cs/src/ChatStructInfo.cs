/*
 * Plain record of one chat message as shown in the list and sent to the server.
 */
using UnityEngine;

public class ChatStructInfo
{
    public int PlayerID;
    public string PlayerName;
    public int rankNum;
    public int PlayerColor;
    public int rankType;
    public int LegionIndex;
    public int index;
    public string text;
    public uint Time;
}
