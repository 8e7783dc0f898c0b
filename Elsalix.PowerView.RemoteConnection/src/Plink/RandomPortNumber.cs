/*
 * Draws port numbers at random from a single Random instance that the object keeps.
 */
namespace Elsalix.PowerView.RemoteConnection.Plink
{
	using System;

	public class RandomPortNumber : IPortNumber
	{
		private readonly Random _random;

		private const int MinPort = 7782;
		private const int MaxPort = 8888;

		public RandomPortNumber()
		{
			_random = new Random();
		}

		/// <summary>
		/// Random.Next excludes its upper bound, so results run from 7782 to 8887.
		/// </summary>
		public int GetPortNumber()
		{
			return _random.Next(MinPort, MaxPort);
		}
	}
}
