/*
 * Static fields shared by every script: money, record, player prefab and index, owned characters.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ParamsScript
{
    public static int money;
    public static int record;
    public static GameObject _player;
    public static int playerindex;
    public static List<int> BoughtCharacters;
}
