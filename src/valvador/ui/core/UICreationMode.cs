/*
 * Names two UI creation modes, numbered from one.
 */
using UnityEngine;
using valvador.ui.core;

namespace valvador.ui.core
{
    /// <summary>
    /// The default value, zero, matches neither member.
    /// </summary>
    public enum UICreationMode
    {
        Instance = 1, // 実体
        Prefab = 2, // プレファブ
    }
}
