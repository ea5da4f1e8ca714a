/*
 * Plain data holders for a Facebook profile and its friend list, with ffbId joining the friends'
 * ids into one string.
 */
using UnityEngine;
using System.Collections.Generic;

// ===================================================  
// friends
// ===================================================  
public class FriendList {
    public List<FriendsForm> data; // 朋友table
    public Dictionary<string, string> paging;  // 目前不使用
    public Dictionary<string, int> summary;    // 好友數結果

    public string ffbId {
        get {
            // Joins ids with commas, adding a comma only once the builder holds text: ids "a",
            // "b", "c" give "a,b,c", and an empty list gives an empty string.
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            for(var i = 0 ; i < data.Count; i++) {
                if(s.Length != 0) {
                    s.Append(",");
                }
                s.Append(data[i].id);
            }
            return s.ToString();
        }
    }
}

public class FriendsForm {
    public string id;
    public string name;
}

// ===================================================  
// 預存資料的data form
// ===================================================  
public class FacebookForm {
    public bool isFB;
    public string id; // facebook id  
    public string name;
    public FriendList friends;
    public PictureForm picture;
    public string email = string.Empty;
    public Texture2D image;
}
