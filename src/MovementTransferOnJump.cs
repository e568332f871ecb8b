/*
 * Declares four named options, None through PermaLocked, with no behaviour of their own.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum MovementTransferOnJump
{
    None,
    InitTransfer,
    PermaTransfer,
    PermaLocked
}
