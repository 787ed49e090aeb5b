/*
 * Item for MyListBox: SetItem puts the string in its Text and sets its RectTransform z to 0, and
 * Kill destroys its GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class MyTextItem : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void SetItem(string text)
    {
        GetComponent<Text>().text = text;
        var position = GetComponent<RectTransform>().position;
        GetComponent<RectTransform>().position = new Vector3(position.x,position.y, 0f);
    }

    public void Kill()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
