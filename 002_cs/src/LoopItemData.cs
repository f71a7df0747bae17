/*
 * Empty base class for per-row data handed to the LoopScrollView row callback.
 */
using UnityEngine;

public class LoopItemData {
}
