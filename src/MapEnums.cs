/*
 * Declares an empty class with only a no-argument constructor.
 */
using UnityEngine;


public class MapEnums
{
    public MapEnums()
    {
    }
}
