/*
 * Supported text languages; TextUI maps Data.language onto these by enum order.
 */
using UnityEngine;

public enum Language
{
    English,
    Spanish,
}
