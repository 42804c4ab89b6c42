/*
 * Pairs a numeric id with its sprite, as plain data.
 */
using UnityEngine;

public class Item
{
    public int id;
    public Sprite sprite;
}
