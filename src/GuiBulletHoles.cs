/*
 * Keeps a fixed pool of ten damage-hole images that appear at random screen spots with a random
 * bullet or rocket texture and fade out over time. Init loads the textures and creates the pooled
 * elements hidden, so it must run before AddHole, Update or ClearHoles, which index into holes.
 * AddHole takes a slot from NextHoleIndex, which records slots in usedHoles in the order they were
 * handed out and reuses the oldest once all ten are taken. Update counts each active slot's timer
 * down, fades the hole and frees the slot when the timer drops below zero.
 */
using System.Collections.Generic;
using Irrelevant.Assets.Scripts.GUI.Elements;
using Irrelevant.Assets.Scripts.World.Projectile;
using UnityEngine;

public class GuiBulletHoles
{
    /// <summary>
    /// Lists the same texture paths Init loads, bullet ones first and rocket ones after.
    /// </summary>
    public static readonly List<string> Images;
    private static int TotalHolesCount;
    private readonly float[] timers;
    private readonly GuiImage[] holes;
    private float scale;
    /// <summary>
    /// Active slot indices in the order they were handed out, so the entry at index 0 is the oldest
    /// hole still shown.
    /// </summary>
    private List<int> usedHoles = new List<int>();
    private Texture2D[] texBulletHoles = new Texture2D[5];
    private Texture2D[] texRocketHoles = new Texture2D[3];

    static GuiBulletHoles()
    {
        TotalHolesCount = 10;
        Images = new List<string>
        {
            "Textures/destruction 1",
            "Textures/destruction 2",
            "Textures/destruction 3",
            "Textures/destruction 4",
            "Textures/destruction 5",
            "Textures/DestructionRocket1",
            "Textures/DestructionRocket2",
            "Textures/DestructionRocket3",
        };
    }

    public GuiBulletHoles(float guiScale)
    {
        scale = guiScale;
        holes = new GuiImage[TotalHolesCount];
        timers = new float[TotalHolesCount];
    }

    private int NextHoleIndex
    {
        get
        {
            int newHoleIndex;

            // Until the pool fills, the next index is the lowest slot not in use.
            if (usedHoles.Count < TotalHolesCount)
            {
                newHoleIndex = 0;
                while (usedHoles.Contains(newHoleIndex))
                {
                    newHoleIndex++;
                }
            }
            else
            {
                // Pool full: the oldest hole is hidden and its slot reused, so a new hole never
                // waits for one to expire.
                holes[usedHoles[0]].gameObject.active = false;
                timers[usedHoles[0]] = -1;
                newHoleIndex = usedHoles[0];
                usedHoles.RemoveAt(0);
            }

            usedHoles.Add(newHoleIndex);
            return newHoleIndex;
        }
    }

    public void Init()
    {
        texBulletHoles[0] = (Texture2D)Resources.Load("Textures/destruction 1");
        texBulletHoles[1] = (Texture2D)Resources.Load("Textures/destruction 2");
        texBulletHoles[2] = (Texture2D)Resources.Load("Textures/destruction 3");
        texBulletHoles[3] = (Texture2D)Resources.Load("Textures/destruction 4");
        texBulletHoles[4] = (Texture2D)Resources.Load("Textures/destruction 5");

        texRocketHoles[0] = (Texture2D)Resources.Load("Textures/DestructionRocket1");
        texRocketHoles[1] = (Texture2D)Resources.Load("Textures/DestructionRocket2");
        texRocketHoles[2] = (Texture2D)Resources.Load("Textures/DestructionRocket3");



        for (int i = 0; i < TotalHolesCount; i++)
        {
            GuiManager.Instance.InitGuiElement(out holes[i], new GuiElementInitParameters
            {
                TexturePath = "Textures/destruction 1",
                Position = new Vector2(0, 100),
                Align = new Vector2(0.5f, 0.0f),
                TextuteColor = new Color(),
            });

            holes[i].gameObject.active = false;
        }
    }

    public void AddHole(ProjectileType projectileType, float time = 10)
    {
        int holeIndex = NextHoleIndex;
        GuiImage hole = holes[holeIndex];

        timers[holeIndex] = time;
        hole.gameObject.active = true;

        if (projectileType == ProjectileType.Bullet)
        {
            // Unity's integer Random.Range excludes the upper bound, so this yields 1 to 4 and
            // picks among the first four bullet textures.
            switch (Random.Range(1, 5))
            {
                case 1:
                    hole.SetTexture(texBulletHoles[0]);
                    break;
                case 2:
                    hole.SetTexture(texBulletHoles[1]);
                    break;
                case 3:
                    hole.SetTexture(texBulletHoles[2]);
                    break;
                case 4:
                    hole.SetTexture(texBulletHoles[3]);
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Yields 1 to 3, one value for each rocket texture.
            switch (Random.Range(1, 4))
            {
                case 1:
                    hole.SetTexture(texRocketHoles[0]);
                    break;
                case 2:
                    hole.SetTexture(texRocketHoles[1]);
                    break;
                case 3:
                    hole.SetTexture(texRocketHoles[2]);
                    break;
                default:
                    break;
            }
        }
        
        // With zero align the hole's rect is centred on this point times scale; x runs 0 to 959
        // and y 0 to 639 because the integer range excludes its top.
        hole.SetElementPosition(
            new Vector2(Random.Range(0, 960), Random.Range(0, 640)),
            new Vector2(0, 0),
            scale);
    }

    public void ClearHoles()
    {
        foreach (var hole in holes)
        {
            hole.gameObject.active = false;
        }
        // Timers are left as they are; AddHole overwrites a slot's timer whenever it reuses that
        // slot.
        usedHoles.Clear();
    }

    public void Update(float deltaTime)
    {
        for (int i = 0; i < holes.Length; i++)
        {
            if (holes[i].gameObject.active)
            {
                timers[i] -= deltaTime;
                // Alpha is 0.5 × 1.5^(timer − 10): with the default 10-second time it starts at
                // 0.5, is about 0.066 with 5 seconds left and about 0.009 at zero, so the hole
                // fades smoothly before it is hidden.
                holes[i].SetTextureColor(new Color(0.5f, 0.5f, 0.5f, 0.5f * Mathf.Pow(1.5f, timers[i] - 10f)));
                if (timers[i] < 0)
                {
                    // A freed slot becomes a candidate for NextHoleIndex's lowest-free search
                    // again.
                    holes[i].gameObject.active = false;
                    usedHoles.Remove(i);
                }
            }
        }
    }
}
