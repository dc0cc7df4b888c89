// Scene 1: part of the game scene (see GameScene.cs).
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
    static void BuildWorld()
    {
    }

    static void LinkWorld()
    {
    }
}
