/*
 * Serializable but memberless; an instance holds no data to save.
 */
using System;

[Serializable]
public class SaveDataTest
{
}
