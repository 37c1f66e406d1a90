/// <summary>
/// Contract for a daily goal that tracks its progress toward a reward.
/// </summary>
public interface IDailyGoal {
	bool Completed { get; set; }
	float Progress { get; set; }
	string Description { get; }
	int ID { get; }
	int Reward { get; }
	void Update();
	void Reset();
	void Show();
}
