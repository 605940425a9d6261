/*
 * Adds two inspector settings to the transform wrappers: regroup, default true, and maxChildren,
 * default 20.
 */
using UnityEngine;

public class HierarchyGroup : EntityTransform
{
    [Header("Hierarchy Group")]
    [SerializeField] private bool regroup = true;
    [SerializeField] private int maxChildren = 20;
}
