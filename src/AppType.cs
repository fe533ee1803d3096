/*
 * Declares the two application build variants as a plain enum.
 */
using UnityEngine;

public enum AppType{GooglePlay_iOsFree,Amazon_iOsFull}
