// Stand-in for the UnityRandom package: a random number generator of its own (seeded from the clock).
public class UnityRandom {
	System.Random rng = new System.Random();

	// an int from min to max, both included
	public int Range(int min, int max) { return (int)rng.NextInt64(min, (long)max + 1); }
}
