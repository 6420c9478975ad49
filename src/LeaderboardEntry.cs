/*
 * Plain record for one leaderboard row, holding its rank, name, integer value and 64-bit player
 * id.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Common;
using Lang;
using Newtonsoft.Json;
using System.Security.Cryptography;
using UnityEngine.Networking;

public class LeaderboardEntry
{
    public int rank;
    public string name;
    public int value;
    public long player_id;
}
