// Stand-in for Well512: the WELL512a pseudo-random generator (Panneton, L'Ecuyer and Matsumoto), 16-word state seeded from the clock.
using System;

public static class Well512
{
	static uint[] s_State = Seed();
	static int s_iIndex = 0;

	static uint[] Seed()
	{
		// Fills the state from the clock through a 32-bit linear congruential step, so it is never all zero.
		uint[] pState = new uint[16];
		uint uiValue = (uint)DateTime.Now.Ticks | 1u;
		for (int i = 0; i < 16; i++)
		{
			uiValue = uiValue * 1664525u + 1013904223u;
			pState[i] = uiValue;
		}
		return pState;
	}

	static uint NextUInt()
	{
		uint a = s_State[s_iIndex];
		uint c = s_State[(s_iIndex + 13) & 15];
		uint b = a ^ c ^ (a << 16) ^ (c << 15);
		c = s_State[(s_iIndex + 9) & 15];
		c ^= (c >> 11);
		a = s_State[s_iIndex] = b ^ c;
		uint d = a ^ ((a << 5) & 0xDA442D24u);
		s_iIndex = (s_iIndex + 15) & 15;
		a = s_State[s_iIndex];
		s_State[s_iIndex] = a ^ b ^ d ^ (a << 2) ^ (b << 18) ^ (c << 28);
		return s_State[s_iIndex];
	}

	// A number from 0 to max - 1.
	public static int Next(int max)
	{
		return (int)(NextUInt() % (uint)max);
	}
}
