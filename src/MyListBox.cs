/*
 * Shows texts as child items built from Item. AddItem appends a string and broadcasts Kill so
 * existing items destroy themselves. It then rebuilds one item per string, and each item receives
 * its text through a SetItem message.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyListBox : MonoBehaviour
{
    public List<string> texts = new List<string>();

    public GameObject Item;

    private void Start()
    {
        RefreshList();
    }

    public void Clear()
    {
        BroadcastMessage("Kill");
    }

    public void RefreshList()
    {
        foreach (var text in texts)
        {
            var obj = Instantiate(Item) as GameObject;
            obj.SendMessage("SetItem", text);
            obj.transform.SetParent(this.transform);
        }
    }

    public void AddItem(string s) 
    {
        texts.Add(s);        
        Clear();
        RefreshList();
    }
}
