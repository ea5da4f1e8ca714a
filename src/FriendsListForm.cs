/*
 * Holds one friend entry, derives yes/no flags from its raw fields and parses its team string into
 * Soldier objects.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;

[System.Serializable]
public class FriendsListForm
{
    public int relationId;
    public string fri_name;
    public string fri_photo_url;
    public int fri_maxLv;
    public string fri_teamSet;
    public int inTimeLimit;
    public Texture2D image;

    public bool canSend
    {
        get { return inTimeLimit == 1; }
    }

    public bool haveTeam
    {
        get { return !string.IsNullOrEmpty(fri_teamSet); }
    }

    public List<Soldier> F_Party
    {
        get {
            List<Soldier> result = new List<Soldier>();
            // Segments are split on '#' and then on '_'. The first part loses one leading
            // character and the second loses two before parsing, so "a5_bc2" yields Soldier(5, 2).
            // A null or empty fri_teamSet throws, so check haveTeam first.
            string[] teams = fri_teamSet.Split('#');            
            for (int i = 0; i < teams.Length; i++) {
                string[] parts = teams[i].Split('_');

                Soldier soldier = new Soldier(int.Parse(parts[0].Substring(1)), int.Parse(parts[1].Substring(2)));
                result.Add(soldier);
            }

            return result;
        }
    }

    public bool canInvite
    {
        get
        {
            var datetime = DateTime.Now;
            string playerPrefsKey = "f" + relationId;
            string _sendtime = PlayerPrefs.GetString(playerPrefsKey);
            if (string.IsNullOrEmpty(_sendtime)) {
                return true;
            }
            else {
                // The stored value must be in yyyyMMddHHmmss form or ParseExact throws. Inviting
                // stays blocked until 24 hours after that time.
                var sendtime = DateTime.ParseExact(_sendtime, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
                sendtime = sendtime.AddDays(1);
                if (sendtime.CompareTo(datetime) > 0) {
                    return false;
                }
                return true;
            }
        }
    }
}
