/*
 * Keeps at most one monster out. Once _spawnTime seconds pass with none active, it spawns a random
 * monster at a random spawn point, and MonsterDefeted restarts the wait. Its spawn points also
 * serve monsters as wander targets.
 */
using UnityEngine;

public class MonsterManager : MonoBehaviour
{
    float timer;

    [SerializeField] float _spawnTime;
    [SerializeField] Monster[] _monsters;
    [SerializeField] Transform[] _spawnpoints;

    public Monster monster { get; protected set; }

    void Awake()
    {
        Game.Add(this);
        timer = _spawnTime;
        monster = null;

        for (int i = 0; i < _monsters.Length; i++)
        {
            _monsters[i].SetActive(false);
        }
    }
    void OnDestroy()
    {
        Game.Remove(this);
    }

    void Update()
    {
        if (monster)
        {
            return;
        }

        timer = Mathf.Max(0.0f, timer - Time.deltaTime);
        if (timer > 0.0f)
        {
            return;
        }

        monster = GetRandomMonster();
        monster.Spawn(GetRandomPoint().position);
    }

    Monster GetRandomMonster()
    {
        // Integer Random.Range excludes the upper bound, so the index is always valid for a
        // non-empty array.
        return _monsters[Random.Range(0, _monsters.Length)];
    }
    public Transform GetRandomPoint()
    {
        return _spawnpoints[Random.Range(0, _spawnpoints.Length)];
    }

    public void MonsterDefeted()
    {
        timer = _spawnTime;
        monster = null;
    }
}
