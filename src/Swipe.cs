/*
 * Lets the player cycle through a stack of three card objects by swiping or by calling SwipeBtn
 * with a direction number. Start loads lines from the Poruke text resource, records the cards'
 * starting positions as three slots, writes fixed text on the cards and adds four clips to each of
 * Card1 to Card3. Update turns finished touches into swipes. SwipeBtn ignores input while any card
 * animates, and the Disable coroutine plays the front card's clip before ResetCard rotates the
 * cards and puts a random line on the back one. Info shows an ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

// invoke swipe events
public class Swipe : MonoBehaviour 
{
	// fields used to determinie swipes
	private Vector2 fingerStartPos = Vector2.zero; // start pos of every touch
	private float fingerStartTime; // start time of every touch
	private bool isSwipe = false; // this is true if we swipe
	
	// min distance to travel in order to register a swipe
	private float minSwipeDist = 50.0f; 
	// max time allowed for a swipe before it would expire
	private float maxSwipeTime = 0.5f; 

    public GameObject firstcard;
    public GameObject secondcard;
    public GameObject thirdcard;
    GameObject tempCard;

    Animation animation1;

    public Vector3 lowest;
    public Vector3 middle;
    public Vector3 highest;

    /// <summary>
    /// Start replaces this array with the resource's lines, so the size of 100 does not limit how
    /// many messages there can be.
    /// </summary>
    private string[] Poruke = new string[100]
		                         ;
    private string[] Poruke1 = new string[]{"Hello", "where", "how", "are", "you", "when"};

    private int lenght;
    private int rand;

    void Start()
    {

        lenght = 0;
        TextAsset data = Resources.Load("Poruke") as TextAsset;
        Poruke = data.text.Split(new char[] { '\n' });

        foreach (string temp in Poruke)
        {
            // lenght ends equal to Poruke.Length and counts every line, including an empty last
            // one if the text ends with a newline.
            lenght++;
        }

        // These positions are read once and reused by ResetCard as fixed slots, so the cards must
        // start in highest, middle, lowest order.
        highest = firstcard.transform.position;
        middle = secondcard.transform.position;
        lowest = thirdcard.transform.position;

        ResetFirst3();

        // This looks up Card1 to Card3 by name, so those objects must exist with Animation
        // components. The clip names match the "Anim" plus number that Disable plays.
        for (int i = 1; i < 4; i++ )
        {
            animation1 = GameObject.Find("Card" + i.ToString()).GetComponent<Animation>();
            animation1.AddClip(Resources.Load<AnimationClip>("Anim1"), "Anim1");
            animation1.AddClip(Resources.Load<AnimationClip>("Anim0"), "Anim0");

            animation1.AddClip(Resources.Load<AnimationClip>("Anim2"), "Anim2");
            animation1.AddClip(Resources.Load<AnimationClip>("Anim3"), "Anim3");
        }
	}


    public void ResetFirst3()
    {
        GameObject.Find(firstcard.name + "/Text").GetComponent<TextMesh>().text = "DOBRODOŠLI U\nCUGOPOL".Replace("\\n", "\n");

        GameObject.Find(secondcard.name + "/Text").GetComponent<TextMesh>().text = "UPUTSTVO ZA IGRU\nPRIPREMITE PIĆE\nIZVUCITE KARTU\nURADITE ŠTA PIŠE\nPROSLEDITE TELEFON".Replace("\\n", "\n");

        GameObject.Find(thirdcard.name + "/Text").GetComponent<TextMesh>().text = "OBAVEZNO PROČITATI\nDVA PUTA\n\nU SLUČAJU ISTEKA\nZALIHA, KUPITI JOŠ\n\nSREĆNO";
    }

    public void Info()
    {
        Advertisement.Show();
    }

    void ResetCard()
    {

        // This rotates the roles so the front card goes to the back, for example A,B,C becomes
        // B,C,A, and then each card snaps to its slot.
        tempCard = firstcard;

        firstcard = secondcard;
        secondcard = thirdcard;
        thirdcard = tempCard;

        firstcard.transform.position = highest;
        secondcard.transform.position = middle;
        thirdcard.transform.position = lowest;

        // The integer Random.Range excludes its upper bound, so rand runs from 0 to lenght-1 and
        // is always a valid index into Poruke.
        rand = Random.Range(0, lenght);

        Debug.Log(rand.ToString());

        // Replace turns literal backslash-n sequences in the file into real line breaks.
        GameObject.Find(thirdcard.name + "/Text").GetComponent<TextMesh>().text = Poruke[rand].Replace("\\n", "\n");

    	thirdcard.transform.rotation = new Quaternion (0,0,0,0);
    }

    public void SwipeBtn(int right)
    {

        // A new move starts only when no card is animating, so swipes made during a transition are
        // dropped.
        if(!(firstcard.GetComponent<Animation>().isPlaying || secondcard.GetComponent<Animation>().isPlaying || thirdcard.GetComponent<Animation>().isPlaying))
            StartCoroutine(Disable(right));
        else
            return;
    }

    
    /// <summary>
    /// The loop waits frame by frame until the clip stops, so the cards swap only after the
    /// animation ends.
    /// </summary>
    IEnumerator Disable(int right)
    {
        animation1 = firstcard.GetComponent<Animation>();

        animation1.Play("Anim" + right.ToString());

        while (animation1.isPlaying)
            yield return null;

        ResetCard();
    }
	
	// update is called once per frame
	void Update () 
	{
		// track all touches
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				switch (touch.phase)
				{
					// record touch beginning
					case TouchPhase.Began:
					// Every touch writes the same shared fields, so with several fingers the last
					// touch that began decides the start point.
					isSwipe = true;
					fingerStartTime = Time.time;
					fingerStartPos = touch.position;
					break;
					
					
					// touch was cancelled
					case TouchPhase.Canceled:
						isSwipe = false;
						break;
					

                    // determine if touch is valid swipe or not
                    case TouchPhase.Ended:
                    // For example, a touch that starts at (100,200) and ends 0.3 s later at
                    // (180,230) has a distance of about 85.4. That is over 50 and under 0.5 s, so
                    // it counts as a swipe, and because |80| > |30| it is a right swipe that calls
                    // SwipeBtn(1).
                    float gestureTime = Time.time - fingerStartTime;
                    float gestureDist = (touch.position - fingerStartPos).magnitude;

                    if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                    {
                        Vector2 direction = touch.position - fingerStartPos;
                        Vector2 swipeType = Vector2.zero;

                        // A tie, where |x| equals |y|, goes to the vertical branch.
                        if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                        {
                            // left or right
                            swipeType = Vector2.right * Mathf.Sign(direction.x);
                        }
                        else
                        {
                            // up or down
                            swipeType = Vector2.up * Mathf.Sign(direction.y);
                        }

                        // swipeType has exactly one nonzero axis, so only one of these two blocks
                        // runs.
                        if (swipeType.x != 0.0f)
                        {
                            if (swipeType.x > 0.0f)
                            {
                                // MOVE RIGHT
                                SwipeBtn(1);

                            }
                            else
                            {
                                // MOVE LEFT
                                SwipeBtn(0);
                            }
                        }

                        if (swipeType.y != 0.0f)
                        {
                            if (swipeType.y > 0.0f)
                            {
                                // MOVE UP
                                SwipeBtn(3);
                            }
                            else
                            {
                                // MOVE DOWN
                                SwipeBtn(2);
                            }
                        }
                    }
                    break;
				}
			}
		}
	}
}
