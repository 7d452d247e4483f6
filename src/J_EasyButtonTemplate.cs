/*
 * A serializable MonoBehaviour component that declares no fields or methods of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class J_EasyButtonTemplate : MonoBehaviour {
}
