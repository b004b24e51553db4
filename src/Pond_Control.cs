/*
 * Fills and refills a pond with pooled fish. Start flattens the fish type IDs of five maps, six
 * per map, into 30 entries. It loads the matching prefabs into Fish_Manager.Instance_.fishScripts
 * in the same order, then creates three pools parented under the pond. Spawn methods index that
 * list by level, wrapping levels of 30 or more down by 30. Fish_Number counts spawns minus
 * despawns, and Despwan_Fish uses it with the saved WaterFish list to decide on replacements.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using LL_Framework;
using DG.Tweening;

public class Pond_Control : LL_MethodManager
{
    ///池子的所有生成点
    public Transform[] Produce_Points = new Transform[0];
    public SpawnPool Fish_Pool;
    public SpawnPool Fish_Miss_Pool;
    public ParticleSystem Fish_Particle_Per;

    public SpawnPool FishBoom_Pool;
    public ParticleSystem FishBoom_Prefabs;

    public Button FishBoom_Btn;
    public List<int> fishId = new List<int>();
    public int MapId;
    /// <summary>
    /// IDs 30 to 59 wrap to 0 to 29, e.g. 32 reads fishId[2]. A single subtraction means only IDs 0
    /// to 59 land inside the 30 entries.
    /// </summary>
    public int returnInt_ID(int id)
    {
        if(id>=30)
        {
            id -= 30;
        }
        return fishId[id];
    }
    private void Awake()
    {
        
    }
    private void Start()
    {

        // The button only shows a hint text.
        FishBoom_Btn.onClick.AddListener(() =>
        {
            GameManager.Instance_.TxT_Show("合成鱼能加速钓鱼速度哦", false);
        });
        //进行转存
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                // Map i, slot j lands at index i * 6 + j, e.g. map 2, slot 3 lands at 15.
                fishId.Add(GameManager.Instance_.map_Configs[i].Aquarium_Type[j]);
            }
        }
        for (int i = 0; i < 30; i++)
        {
            // Config IDs start at 1, hence the -1. A missing prefab leaves fish_Prefab null, so
            // reading its name throws; the catch logs the wanted name and rethrows.
            GameObject fish_Prefab = Resources.Load<GameObject>("Prefabs/Fish_Prefabs/" + GameManager.Instance_.all_Fish_Configs[fishId[i] - 1].F_Prefab_Name);
            {
                try
                {
                    Debug.Log(fish_Prefab.name);
                }
                catch (Exception)
                {
                    Debug.LogError(GameManager.Instance_.all_Fish_Configs[fishId[i] - 1].F_Prefab_Name);
                    throw;
                }
                Fish_Manager.Instance_.fishScripts.Add(fish_Prefab.GetComponent<FishScript>());
            }
        }

        // Pools are created only after every prefab is registered.
        Produce_Pool();
    }
    public void Produce_Limit_Fish()
    {

    }
    public void Produce_Pool()
    {
        Fish_Pool = PoolManager.Pools.Create("Fish_Pool");
        // Each pool's group sits under the pond with unit scale and zero offset.
        Fish_Pool.group.parent = transform;
        Fish_Pool.group.localScale = Vector3.one;
        Fish_Pool.group.localPosition = Vector3.zero;
        FishBoom_Pool = PoolManager.Pools.Create("FishBoom_Pool");
        FishBoom_Pool.group.parent = transform;
        FishBoom_Pool.group.localScale = Vector3.one;
        FishBoom_Pool.group.localPosition = Vector3.zero;
        Fish_Miss_Pool = PoolManager.Pools.Create("Fish_Miss_Pool");
        Fish_Miss_Pool.group.parent = transform;
        Fish_Miss_Pool.group.localScale = Vector3.one;
        Fish_Miss_Pool.group.localPosition = Vector3.zero;
    }
    public Transform Small_Boom;
    public Transform Middle_Boom;
    public Transform Big_Boom;
    /// <summary>
    /// 随机生成鱼
    /// </summary>
    public void Produce_Sky_Fish(int Max_Level_)
    {
        int Max_Level = Max_Level_;
        // WaterFish_Control receives the level before it is wrapped for the prefab lookup.
        GameManager.Instance_.WaterFish_Control(Max_Level_, true);
        if (Max_Level >= 30)
        {
            Max_Level -= 30;
        }

        Transform Clone = Fish_Pool.Spawn(Fish_Manager.Instance_.fishScripts[Max_Level].transform, Fish_Pool.transform);
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            Clone.transform.localScale = new Vector3(-1, 1);
        }
        else
        {
            Clone.transform.localScale = new Vector3(1, 1);
        }
        Clone.eulerAngles = Vector3.zero;
        Clone.GetComponent<FishScript>().Pond_Width_Height = this.GetComponent<RectTransform>();
        // Sky fish start at spawn point 2, shifted up to 1.2 units sideways, with Cube hidden.
        // They then drop to a random local y of 120 to 279 with an overshoot, and Reset_Sky_Value
        // runs when they land.
        float Produce_PosX = Produce_Points[2].position.x + UnityEngine.Random.Range(-1.2f, 1.2f);
        Clone.position = new Vector3(Produce_PosX, Produce_Points[2].position.y);
        Clone.GetComponent<FishScript>().Cube.gameObject.SetActive(false);
        Clone.DOLocalMove(new Vector3(Clone.localPosition.x, UnityEngine.Random.Range(120, 280)), 1).SetEase(Ease.OutBack).OnComplete(() =>
        {
            Clone.GetComponent<FishScript>().Reset_Sky_Value(Max_Level);
        });
        Fish_Number++;
    }
    public int Fish_Number;
    public void Produce_Fish(int Max_Level_,bool IsFlyFish=false)
    {
        int Max_Level=Max_Level_;
        if (Max_Level >= 30)
        {
            Max_Level -= 30;
        }
        Transform Clone = null;
        try
        {
            // On a bad index, the wrapped level is logged and the exception is rethrown.
            Clone = Fish_Pool.Spawn(Fish_Manager.Instance_.fishScripts[Max_Level].transform, Fish_Pool.transform);
        }
        catch (Exception)
        {
            Debug.LogError("错误："+ Max_Level);
            throw;
        }
        // One roll picks both facing and side. A roll of 0 mirrors the fish and uses spawn point
        // 0; a roll of 1 keeps it unmirrored at point 1. Both get up to 0.8 units of vertical
        // jitter.
        int Random_Int = UnityEngine.Random.Range(0, 2);
        if (Random_Int == 0)
        {
            Clone.transform.localScale = new Vector3(-1, 1);
        }
        else
        {
            Clone.transform.localScale = new Vector3(1, 1);
        }
        Clone.eulerAngles = Vector3.zero;
        Clone.GetComponent<FishScript>().Pond_Width_Height = this.GetComponent<RectTransform>();
        Clone.position = Produce_Points[Random_Int].position + new Vector3(0, UnityEngine.Random.Range(-0.8f, 0.8f));
        Clone.GetComponent<FishScript>().Reset_Value(Max_Level, IsFlyFish);
        Fish_Number++;
    }
    /// <summary>
    /// 生成空的特效
    /// </summary>
    /// <param name="Pos"></param>
    public void Produce_Miss_Particle(Vector3 Pos)
    {
        // The particle is spawned, played and handed its pool.
        Transform Clone = Fish_Miss_Pool.Spawn(Fish_Particle_Per.transform, Fish_Miss_Pool.transform);
        Clone.position = Pos;
        Clone.GetComponent<ParticleSystem>().Play();
        Clone.GetComponent<ParticleControl>().FishBoomPool = Fish_Miss_Pool;
    }


    public List<int> need_Recycle_Fishs;
    public void Despwan_Fish(Transform trans, bool IsShowParticle, bool IsFlyFish = false, int New_Fish_ID=0)
    {
        if (IsShowParticle)
        {
            Produce_Miss_Particle(trans.position);
        }
        Fish_Number--;
        Fish_Pool.Despawn(trans);
        // Levels are 1-based while prefab indices are 0-based, hence the -1. This top-up runs only
        // when no particle was shown.
        if (GameManagerData.gameSave.WaterFish.Count < GameManager.Instance_.Limit_Min_Fish_Num && !IsShowParticle)
        {
            Produce_Fish(GameManagerData.gameSave.Current_Level_Min - 1);
        }
        //如果不是特殊鱼类并且存货超过两只
        if (!IsFlyFish && Fish_Number > 2)
            return;
        // Ordinary despawns stop before this point if more than two fish remain; e.g. 3 before the
        // call leaves 2, so a replacement is spawned. Here 0 means Current_Level_Min - 1, so index
        // 0 cannot be requested unless that is also the default.
        if(New_Fish_ID == 0)
        {
            New_Fish_ID = GameManagerData.gameSave.Current_Level_Min - 1;
        }

        Produce_Fish(New_Fish_ID, IsFlyFish);
        
    }
    private int start;
    private int End;
    public Transform Figer_Dontmove_;
}
