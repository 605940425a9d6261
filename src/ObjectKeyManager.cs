/*
 * Places _numOfKeys keys at distinct random points from a serialized list and shows how many are
 * still off in a UI text. It opens the escape panel when that count reaches zero. Keys report
 * changes through ButtonTurnedOn and ButtonTurnedOff, and AddPoint and RemovePoint edit the point
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ObjectKeyManager : EntityTransform
{
    [System.Serializable]
    struct Point
    {
        public Vector3 position;
        public Vector3 normal;
    }

    Text objectKeyUI;
    ObjectKey[] keys;

    [SerializeField] int _numOfKeys;
    [SerializeField] ObjectKey _objKeyPrefab;
    [SerializeField] List<Point> _points = new List<Point>();

    void Awake()
    {
        Game.Add(this);
        Initialize();
    }
    void OnDestroy()
    {
        Game.Remove(this);
    }
    void Start()
    {
        objectKeyUI = Game.Get<MainPanel>().objectKey;
        UpdateUI();
    }

    void Initialize()
    {
        keys = new ObjectKey[_numOfKeys];
        // Draws from a copy and removes each chosen point, so no two keys share one. Asking for
        // more keys than there are points fails on the empty list.
        List<Point> list = new List<Point>(_points);
        Point point;
        for (int i = 0; i < _numOfKeys; i++)
        {
            point = list[Random.Range(0, list.Count)];
            keys[i] = Instantiate(_objKeyPrefab, transform);
            keys[i].position = point.position;
            keys[i].Look(point.normal);
            list.Remove(point);
        }
    }

    public void AddPoint(Vector3 position, Vector3 normal)
    {
        Point point = new Point();
        point.position = position;
        point.normal = normal;
        // Points compare field by field as struct values, so an exact duplicate is ignored here
        // and RemovePoint removes only an exact match.
        if (_points.Contains(point))
        {
            return;
        }
        _points.Add(point);
    }
    public void RemovePoint(Vector3 position, Vector3 normal)
    {
        Point point = new Point();
        point.position = position;
        point.normal = normal;
        _points.Remove(point);
    }

    int GetCount()
    {
        int count = 0;
        // Counts the keys still off; with 5 keys and 2 on, the text shows 3.
        for (int i = 0; i < keys.Length; i++)
        {
            if (keys[i].on)
            {
                continue;
            }
            count++;
        }
        return count;
    }
    void UpdateUI()
    {
        objectKeyUI.text = GetCount().ToString();
    }

    public void ButtonTurnedOn()
    {
        UpdateUI();
        if (GetCount() == 0)
        {
            Game.Get<EscapePanel>().SetActive(true);
        }
    }
    public void ButtonTurnedOff()
    {
        UpdateUI();
    }

    public void TurnOnAllButtons()
    {
        for (int i = 0; i < keys.Length; i++)
        {
            keys[i].TurnOn();
        }
    }
}
