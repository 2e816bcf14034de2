using UnityEngine;

/// <summary>
/// The player's insanity meter, kept between 0 and its maximum.
/// </summary>
public class Insanity : MonoBehaviour 
{
	[SerializeField] private float m_MaxValue = 100f;
	private float m_Value = 0f;

	public void DoDelta(float _delta)
	{
		m_Value = Mathf.Min(Mathf.Max(m_Value + _delta, 0f), m_MaxValue);
	}

	public float GetPercent()
	{
		return m_Value / m_MaxValue;
	}
}
