/*
 * Steps a PackedSprite through its animations every 0.2 seconds, wrapping to 0. With three
 * animations it plays 1, 2, 0, 1 and so on.
 */
using UnityEngine;
using DallaVo;

public class AnimatedLoadingBar : MonoBehaviour
{
	PackedSprite sprite;
	float timer;
	int count;
	int maxAnimations;
	float maxTime = 0.2f;

	void Start ()
	{
		sprite = GetComponent<PackedSprite>();
		maxAnimations = sprite.animations.Length;
	}

	void Update()
	{
		timer+=Time.deltaTime;
		if(timer>=maxTime)
		{
			timer = 0;
			count ++;
			if(count == maxAnimations) count = 0;
			sprite.PlayAnim(count);
		}
	}
}
