/*
 * Places coins on random empty board slots at random turn gaps and removes each one when its kill
 * turn arrives or its slot fills. Progress runs in two steps. It first settles the existing coins,
 * paying 1 money for each coin whose slot holds a com, ind or res tile and noting that coin's
 * UUID. It then may spawn one new coin. Spawn is also used when coins are restored, and it takes
 * that money back if it sees a noted UUID, so a restored coin is not paid twice.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CoinSpawner : MonoBehaviour
{
    public GameObject CoinPrefab;

    /// <summary>
    /// Set in Awake, so the last CoinSpawner to wake is the one other classes reach.
    /// </summary>
    public static CoinSpawner Instance;

    /// <summary>
    /// An absolute turn number, not a countdown. GameStateManager saves it and restores it on undo.
    /// </summary>
    public int NextCoinSpawnTurn = 5;

    private int CoinSpawnMinFeq = 15;
    private int CoinSpawnMaxFeq = 30;

    private int CoinLife = 3;

    public List<CoinInfo> Actives = new List<CoinInfo>();

    void Awake()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public class CoinInfo
    {
        public GameObject gameObject;
        public int killTurn;
        public Point position;
        public bool collected;
        public int UUID;
    }

    public static bool EnableSpawning = true;
    public static int UUID_COUNTER = 0;
    /// <summary>
    /// Holds the UUIDs of coins that paid out. Spawn removes an entry when it sees that UUID again.
    /// </summary>
    public static List<int> RecentlyUsedUUID = new List<int>();
    public void Progress()
    {
        if (!EnableSpawning)
        {
            return;
        }

        // Check coins kill timer
        for (int i = 0; i < Actives.Count; i++)
        {
            bool killCoin = false;

            killCoin |= GameStat.Turns >= Actives[i].killTurn;

            BoardSlot targetSlot = Board.Instance.GetBoardSlot(Actives[i].position);
            // A coin whose slot is no longer empty is removed in this same pass, after any payout
            // below.
            killCoin |= !targetSlot.IsEmpty();

            if (targetSlot.TileType == TILE_TYPE.com || targetSlot.TileType == TILE_TYPE.ind || targetSlot.TileType == TILE_TYPE.res)
            {
                GameStat.AddMoney(1, false);
                SoundManager.Play(SoundManager.Instance.ClipCombine);
                TextPopupManager.Instance.SpawnMoneyCollect(targetSlot.gameObject, "+1", Color.yellow, 0.8f);

                RecentlyUsedUUID.Add(Actives[i].UUID);
            }

            if (killCoin)
            {
                UnityEngine.Object.Destroy(Actives[i].gameObject);
                // Stepping i back keeps the loop on the element that shifted down into this index.
                Actives.RemoveAt(i--);
            }
        }

        // Spawn coins
        if (GameStat.Turns >= NextCoinSpawnTurn)
        {
            var emptySlots = GameLogic.GetEmptyBoardSlots();
            if (emptySlots.Count > 0)
            {
                int slotIndex = UnityEngine.Random.Range(0, emptySlots.Count);
                var targetSlot = emptySlots[slotIndex];
                emptySlots.RemoveAt(slotIndex);
                Spawn(new Point(targetSlot.xPos, targetSlot.yPos), GameStat.Turns + CoinLife, UUID_COUNTER++);
            }

            // Random.Range with int arguments excludes the maximum, so the gap is 15 to 29 turns.
            // For example, if a coin is due at turn 5 and spawns at turn 5, it dies at turn 8 and
            // the next spawn lands between turns 20 and 34. The gap is added even when no empty
            // slot was found.
            NextCoinSpawnTurn += UnityEngine.Random.Range(CoinSpawnMinFeq, CoinSpawnMaxFeq);
        }
    }

    public void KillAll()
    {
        while (Actives.Count > 0)
        {
            UnityEngine.Object.Destroy(Actives[0].gameObject);
            Actives.RemoveAt(0);
        }
    }

    public void Spawn(Point position, int killTurn, int uuid)
    {
        var slot = Board.Instance.GetBoardSlot(position);

        CoinInfo info = new CoinInfo();
        info.gameObject = GameObject.Instantiate<GameObject>(CoinPrefab);
        info.killTurn = killTurn;
        info.position = position;
        info.UUID = uuid;

        SetPosition(info.gameObject, slot.gameObject);
        Actives.Add(info);

        // This pairs with Progress. A UUID recorded there means a coin with this UUID already paid
        // out, so the 1 money is taken back and the record cleared.
        if(RecentlyUsedUUID.Contains(uuid))
        {
            GameStat.AddMoney(-1, false);
            RecentlyUsedUUID.Remove(uuid);
            TextPopupManager.Instance.SpawnMoneyCollect(info.gameObject, "-1", Color.red, 0.8f);
        }
    }

    void SetPosition(GameObject source, GameObject target)
    {
        // The coin takes the slot's position, shifted 0.1 toward negative z.
        source.transform.position = target.transform.position + new Vector3(0, 0, 0-0.1f);
    }
}
