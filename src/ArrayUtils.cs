public static class ArrayUtils {

	public static int GetRandomIndex(int[] weights) {
		return CasualUtils.GetRandomIndex(weights);
	}
}
