/*
 * Holds game-wide fields in one lazily created object reachable through Instance, so scenes and
 * Drag components share the same values across scene loads.
 */
using UnityEngine;

public class GameManager
{
    private static GameManager instance = null;
    public Vector3 Old_Pos;
    /// <summary>
    /// Only Creams has an initializer, 4, and Count_Color starts at 0.
    /// </summary>
    public int Count_Color, Creams = 4;
    public bool Fill_Bar;
    public int Select_One;
    public bool Fill_Spoon;
    public int Sprite_Val;
    public bool Fill_It;
    public bool Create_One;
    public bool Create_Face, Create_Candies, Create_Horns, Create_Sprncle;
    public bool Eat_It;

    private GameManager ()
    {
    }

    //and now the static property Instance:
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }

}
