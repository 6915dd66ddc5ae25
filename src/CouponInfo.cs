/*
 * A serializable class with no members; instances carry no data.
 */
using System;

[Serializable]
public class CouponInfo
{
}
