/*
 * Carries the root layout and an untyped shared object, handed to layouts through init.
 */
using UnityEngine;

public class ALContext
{
    public object shared;

    public ALRootLayout root;
}
