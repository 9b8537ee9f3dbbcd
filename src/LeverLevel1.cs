/*
 * A three-position lever clicked through states 0, 1 and 2: from 0 it moves right, from 2 it moves
 * left, and at 1 it continues in the direction of the end it last left, so clicks run 0, 1, 2, 1,
 * 0, 1, 2. Each click fires the press animation, and CurrentState exposes the position.
 */
using UnityEngine;

public class LeverLevel1 : MonoBehaviour
{
    [SerializeField] private Animator animator;
    private bool goRight = true;
    private int state = 0;
    
    private void Awake()
    {
        animator.SetBool("goRight", true);
    }

    private void OnMouseDown()
	{
        switch(state)
        {
            case 0:
                state++;
                goRight = true;
                animator.SetBool("goRight", goRight);
				animator.SetTrigger("pressed");
                break;
            case 1:
                if (goRight)
                {
                    state++;
                }
                else
                {
                    state--;
                }
				animator.SetTrigger("pressed");
				break;
            case 2:
                state--;
                goRight = false;
                animator.SetBool("goRight", goRight);
				animator.SetTrigger("pressed");
				break;
        }
    }

    public int CurrentState()
    {
        return state;
    }

}
