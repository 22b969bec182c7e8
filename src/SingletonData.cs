/// <summary>
/// One T a run, created on first use.
/// </summary>
public class SingletonData<T> where T : class, new() {

	static T instance = null;

	public static T Instance {
		get {
			if (instance == null) {
				instance = new T();
			}
			return instance;
		}
	}
}
