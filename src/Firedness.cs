using UnityEngine;

/// <summary>
/// The player's firedness meter, kept between 0 and its maximum. Reaching the maximum fires the
/// player.
/// </summary>
public class Firedness : MonoBehaviour 
{
	[SerializeField] private float m_MaxValue = 100f;
	private float m_Value = 0f;

	public void DoDelta(float _delta)
	{
		bool wasFull = m_Value >= m_MaxValue;
		m_Value = Mathf.Min(Mathf.Max(m_Value + _delta, 0f), m_MaxValue);
		if(!wasFull && m_Value >= m_MaxValue)
		{
			GetComponent<Player>().OnFired();
		}
	}

	public float GetPercent()
	{
		return m_Value / m_MaxValue;
	}
}
