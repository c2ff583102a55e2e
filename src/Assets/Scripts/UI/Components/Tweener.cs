public static class Tweener
{
	public enum Type
	{
		None
	}

	// Eases from start to start + change as time runs from 0 to duration; None is linear.
	public static float Tween(Type type, float time, float start, float change, float duration, float amplitude, float period)
	{
		return start + change * time / duration;
	}
}
