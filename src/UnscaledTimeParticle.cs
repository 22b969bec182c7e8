using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class UnscaledTimeParticle : MonoBehaviour
{

	private ParticleSystem ps;

	void Awake()
	{
		ps = GetComponent<ParticleSystem>();
	}

	void Update()
	{
		// Only while the game is effectively paused does this step the particles by real time.
		// Simulate leaves the system paused, so it plays again once time runs.
		if (Time.timeScale < 0.01f)
			// 粒子の更新経過時間、子を含めるか、最初から再生し直すか
			ps.Simulate(Time.unscaledDeltaTime, true, false);
		else if (ps.isPaused)
			ps.Play();
	}
}
