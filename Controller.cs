/*
 * Runs a two-sided bowling match, with player 1 against an opponent that is either a second swiper
 * or, in AI mode, an automatic thrower. Update turns a mouse or touch swipe into a forward push
 * plus timed sideways pushes from action. When the static touched flag is raised, it waits one
 * second, watches until every pin has settled, scores the knocked pins and starts regen. regen
 * flips the turn, rebuilds the rack, advances the frame indexes, freezes time and shows the score
 * card. A tap on that card restores time and starts cam_back, which re-enables play. OnGUI draws
 * the heads-up display, badges, pause, help and game-over screens from the same shared flags.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Controller : MonoBehaviour {
  /// <summary>
  /// Lets the AI-mode game-over screen fire its ad calls only once, because OnGUI repeats many
  /// times per frame and the first pass clears this.
  /// </summary>
  public bool isads = true;
  public GameObject finalpos;

  /// <summary>
  /// Toggled by changecam. When true, each throw moves this object down the lane with iTween
  /// (cam_move) and Update keeps SmoothFollow off; when false, the object jumps to a fixed
  /// viewpoint at the throw.
  /// </summary>
  bool istween;

  bool p2turn;

  Texture TempTexture;
  public GameObject cam;
  /// <summary>
  /// Update measures the distance from this object to cube to switch SmoothFollow on or off and
  /// resize the inset view of cam.
  /// </summary>
  public GameObject cube;
  public GameObject ball_pre;
  /// <summary>
  /// The ball in play. spawn_ball replaces the reference for the opponent's turn; on player 1's
  /// turn regen re-skins and repositions this same instance.
  /// </summary>
  GameObject ball;
  public GameObject ballselection;
  public GameObject changeball;
  public GameObject cambtn;
  public Texture cyan;
  public Texture orangeball;
  public Texture yellowball;

  public GameObject pin_pre;
  /// <summary>
  /// The current rack instance. Its first ten children are the pins, in the order pick_pins caches
  /// them as pin1 to pin10.
  /// </summary>
  GameObject pin;
  public GameObject emptypoint;
  public GameObject machine1;
  public GameObject machine2;
  /// <summary>
  /// Destroyed and set to null in regen before a new rack is picked, so the settle check in Update
  /// treats a null pin as already still.
  /// </summary>
  GameObject pin1;
  GameObject pin2;
  GameObject pin3;
  GameObject pin4;
  GameObject pin5;
  GameObject pin6;
  GameObject pin7;
  GameObject pin8;
  GameObject pin9;
  GameObject pin10;

  /// <summary>
  /// Where the current swipe began; endPos is the latest held-button position, so on release it
  /// holds the last dragged point, not the release point.
  /// </summary>
  Vector2 startPos;
  Vector2 endPos;

  /// <summary>
  /// Static. While true, Update hides the camera button, ball selection and change-ball objects
  /// every frame; while false it shows only the camera and change-ball objects, leaving ball
  /// selection to showballselectiondown.
  /// </summary>
  public static bool hideballbar = false;
  bool closetilt = false;
  bool p1_threw = false;
  bool help_show = false;
  
  bool spare_show = false;
  bool strike_show = false;
  bool pin_show = false;
  bool game_ended = false;
  bool p1turn = false;
  bool check_pins = false;
  bool show_gameover = false;
  bool ispaused = false;
  bool show_score = false;
  bool canplay = false;

  /// <summary>
  /// Static. A swipe release only throws while this is false, and action only steers while it is
  /// true. Start and the menu buttons clear it.
  /// </summary>
  public static bool flick = false;
  public static bool movenow = false;
  /// <summary>
  /// Static trigger read only by Update here: a true value starts delay_pin_check and is cleared in
  /// the same frame.
  /// </summary>
  public static bool touched = false;
  public static bool btnclick = false;

  float camspeed = 7.5f;
  int index;
  int calls;
  /// <summary>
  /// Count of pins still standing after the last settle. It chooses between the strike badge and
  /// the pc badge, and regen resets it to 10.
  /// </summary>
  int remaining = 10;
  int shots;
  /// <summary>
  /// Totals written by score_calculator, including strike and spare bonuses. OnGUI compares them to
  /// pick the winner text.
  /// </summary>
  int total1;
  int total2;
  /// <summary>
  /// Per-frame values for player 1 and the opponent. Update writes the knocked-pin count into
  /// score1 or score2; score11 and score22 are added in as second values. Twelve slots leave room
  /// for bonus frames 10 and 11 and for the i+2 look-ahead in score_calculator.
  /// </summary>
  int[] score1 = new int[12];
  int[] score2 = new int[12];
  int[] score11 = new int[12];
  int[] score22 = new int[12];
  int[] tscore1 = new int[12];
  int[] tscore2 = new int[10];

  /// <summary>
  /// Frame indexes for player 1 and the opponent. regen advances wari1 after player 1's throw and
  /// copies it into wari2, so they differ only once the game has ended.
  /// </summary>
  public int wari1;
  public int wari2;
  /// <summary>
  /// Swipe angles in degrees, one added per frame while the button is held. Its length decides
  /// whether a release counts as a throw, and each entry later schedules one action step.
  /// </summary>
  public UnityScript.Lang.Array angle = new UnityScript.Lang.Array();
  /// <summary>
  /// Lerp factor for the growing badge, from 0 up to at least 1, reset to 0 when a badge finishes.
  /// </summary>
  float badge_scale = 0;
  float badge_height;
  float badge_width;
  /// <summary>
  /// Cumulative delay for the steering steps: entry k of angle fires after 0.07·(k+1) seconds, so
  /// 10 samples spread over 0.07 to 0.7 s.
  /// </summary>
  float time_call;
  float height;
  float power;

  public GUIStyle gos;
  public GUIStyle ns;
  public GUIStyle sls;
  public GUIStyle ls;
  public GUIStyle pins;
  public GUIStyle pause;
  public GUIStyle ssb;
  public GUIStyle resume;
  public GUIStyle restart;
  public GUIStyle mmenu;

  public Texture frame_bg;
  public Texture help_bg;
  public Texture go_text;
  public Texture gameover;
  public Texture gamewin;
  public Texture gamelose;
  public Texture gamedraw;
  public Texture gamepaused;
  public Texture[] pc = new Texture[10];
  public Texture dark;
  public Texture sc2;
  public Texture sc1;
  public Texture sc1_star;
  public Texture sc2_star;
  public Texture strike;
  public Texture spare;

  public Texture score_bg_left;
  public Texture score_bg_rite;
  public Texture score_bg_left_wari;
  public Texture score_bg_rite_wari;

  public AudioClip drop;
  public AudioClip hitss;
  public AudioClip hit_sound;
  public AudioClip small_clap;
  public AudioClip spare_strike;
  public AudioClip go_clap;
  public AudioClip woo;
  public AudioSource aud2;
  public AudioClip ballrun;

  /// <summary>
  /// The GUI is laid out at 1280×800 and OnGUI scales it to the real screen through GUI.matrix.
  /// </summary>
  float native_width = 1280 ;
  float native_height = 800;

  /// <summary>
  /// Forward force applied along z at each throw; swing_factor scales every sideways push in
  /// action.
  /// </summary>
  float force_factor = 535000;
  float swing_factor = 60;

  public Material ball_mat;

  public Texture2D tex1;
  public Texture2D tex2;
  public Texture2D tex3;

  /// <summary>
  /// Half-width of the opponent's random sideways aim. With 0.05 the sideways force reaches up to
  /// 0.05 × 535000 = 26750 either way.
  /// </summary>
  public float _aiRangeValue;
  public float _namesRangeValue;

/// <summary>
/// A restart from the pause screen arrives with time stopped, and hideballbar and flick outlive a
/// restart. The opponent throws first in each frame, so p1turn starts false.
/// </summary>
public virtual void Start() {
  Time.timeScale = 1;
  // The help overlay shows until it is dismissed once, which stores "ft" = 1.
  help_show = PlayerPrefs.GetInt("ft") != 1;
  hideballbar = false;
  flick = false;
  // Same rack position regen uses, so every rack starts at one spot.
  pin = Instantiate(pin_pre, new Vector3(-804.5f, -105.56f + 150, 49.5f), Quaternion.identity) as GameObject;
  // Must follow the Instantiate so pin1 to pin10 refer to the new rack before Update's settle
  // check reads them.
  pick_pins();
  spawn_ball();
  canplay = true;
}

  public virtual void LateUpdate() {
  print("wari1 " + wari1);
}

public virtual void Update() {

// Keeps SmoothFollow from fighting the iTween move in tween mode.
if (istween)
 GetComponent<SmoothFollow>().enabled = false;

if (hideballbar)
{
 cambtn.SetActive(false);
  ballselection.SetActive(false);
  changeball.SetActive(false);
}

if (!hideballbar)
{  cambtn.SetActive(true);
  changeball.SetActive(true);}

// Hysteresis: below 750 follow is off and the inset view is 0.3 wide; above 850 follow is back on
// and the inset is 0.2. Between 750 and 850 nothing changes, so the state does not flicker at one
// threshold.
var dist = Vector3.Distance(cube.transform.position, transform.position);

if (dist < 750)
{
  GetComponent<SmoothFollow>().enabled = false;
  cam.GetComponent<Camera>().rect = new Rect(0.1f, 0.1f, 0.3f, 0.3f);
}

else if (dist > 850 && !istween)
{GetComponent<SmoothFollow>().enabled = true;
 cam.GetComponent<Camera>().rect = new Rect(0.1f, 0.1f, 0.2f, 0.2f);}


// A touch only starts the one-second delay in delay_pin_check; the pin check below begins once
// that sets check_pins.
if (touched)    //.....................................................................................TOUCH
{
  // Cleared before the coroutine starts, so one touch yields exactly one delayed check.
  touched = false;
  StartCoroutine(delay_pin_check());
}


// The next regen starts only when all ten pins are gone or slower than 0.5. Clearing check_pins first
// means one settle starts exactly one regen.
if (check_pins)
if(pin1 == null || pin1.GetComponent<Rigidbody>().velocity == Vector3.zero || pin1.GetComponent<Rigidbody>().velocity.magnitude < 0.5f )
if(pin2 == null || pin2.GetComponent<Rigidbody>().velocity == Vector3.zero || pin2.GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
if(pin3 == null || pin3.GetComponent<Rigidbody>().velocity == Vector3.zero || pin3.GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
if(pin4 == null || pin4.GetComponent<Rigidbody>().velocity == Vector3.zero || pin4.GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
if(pin5 == null || pin5.GetComponent<Rigidbody>().velocity == Vector3.zero || pin5.GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
if(pin6 == null || pin6.GetComponent<Rigidbody>().velocity == Vector3.zero || pin6.GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
if(pin7 == null || pin7.GetComponent<Rigidbody>().velocity == Vector3.zero || pin7.GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
if(pin8 == null || pin8.GetComponent<Rigidbody>().velocity == Vector3.zero || pin8.GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
if(pin9 == null || pin9.GetComponent<Rigidbody>().velocity == Vector3.zero || pin9.GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
if(pin10 == null || pin10.GetComponent<Rigidbody>().velocity == Vector3.zero || pin10.GetComponent<Rigidbody>().velocity.magnitude < 0.5f)
{
check_pins = false;
// A pin that has left its spot in the rack is down. The count is this frame's ball of whoever
// threw, read before regen flips p1turn.
remaining = 0;
// Exact position equality, so even a slightly nudged pin counts as down. For example, 7 untouched
// pins give remaining = 7, a score of 3 and the pc[3] badge.
for (var i = 0; i < 10; i++)
  if (pin.transform.GetChild(i).localPosition == pin_pre.transform.GetChild(i).localPosition)
    remaining++;
if (p1turn)
  score1[wari1] = 10 - remaining;
else
  score2[wari2] = 10 - remaining;
if (remaining == 0)
  strike_show = true;
else
  pin_show = true;
StartCoroutine(regen());
}

// Escape toggles pause except while the game-over screen is up; pausing stops time with timeScale
// 0.
if (Input.GetKeyUp(KeyCode.Escape) && !show_gameover)
{if (ispaused)
{Time.timeScale = 1;
 ispaused = false;}
 else if (!ispaused)
 {if (PlayerPrefs.GetInt("Adds", 0) == 0)
{
AdsManager.Instance.ShowHeyzappAmobStartapp();

}               Time.timeScale = 0;
                ispaused = true;}
}


 // Outside AI mode both turns are swiped the same way; p1turn is not checked here.
 if (!menuscript.aimode)                       //MOBILE
 if (canplay)
 if (Input.GetMouseButtonDown(0))
   {angle.Clear();
     startPos = Input.mousePosition;
   }

else if (Input.GetMouseButtonUp(0))
  {if (angle.length < 25 && angle.length > 5)
   {if (endPos.y > startPos.y  && !flick && Time.timeScale == 1)
     {hideballbar = true;
       if (!istween)
         transform.position = new Vector3(-805, 70, -1180);
       if (istween)
         Time.timeScale = 0.7f;
         time_call = 0;
         flick = true;

         // Blocks further input until cam_back sets it again after the turn.
         canplay = false;
         Time.timeScale = 1;
         if (istween)
         StartCoroutine(cam_move());
         // A "sound" value of 0 means sound is on, here and everywhere below.
         if (PlayerPrefs.GetInt("sound") == 0)
         {print("sound");
          GetComponent<AudioSource>().PlayOneShot(ballrun);
        }

    				// Torque about x gives the ball its roll; the force along z sends it down the
    				// lane.
    				ball.GetComponent<Rigidbody>().AddTorque(500000, 0, 0);
        ball.GetComponent<Rigidbody>().AddForce(0, 0, force_factor);

       shots++;
       index = 0;
       // Replays the recorded swipe as steering: each sample becomes one action step on the 0.07 s
       // spacing that time_call builds up.
       for (; index < angle.length; index++)
       {
         time_call += 0.07f;
         StartCoroutine(action((float)angle[index]));
       }
     }
   }
   // Cleared on every release, thrown or not, so the next swipe starts fresh.
   angle.Clear();
  }
  else if (Input.GetMouseButton(0) )
  {endPos = Input.mousePosition;
  // Direction from start to the current point in degrees: straight up is 90, up-right is under 90
  // and up-left is over 90. A drag of (+10, +100) gives about 84.3.
  angle.Add(Mathf.Atan2(endPos.y-startPos.y, endPos.x-startPos.x) * 180 / Mathf.PI);
}


// In AI mode player 1 swipes as above but needs 7 to 24 samples, and istilt is raised only on
// their turn.
if (menuscript.aimode)
{
 if (canplay && p1turn)
 {
  menuscript.istilt = true;
  if (Input.GetMouseButtonDown(0))
        {
          angle.Clear();
          startPos = Input.mousePosition;
        }

      else if (Input.GetMouseButtonUp(0))
        {if (angle.length < 25 && angle.length > 6)
         {if (endPos.y > startPos.y && !flick && Time.timeScale == 1)
           {hideballbar = true;
             if (!istween)
               transform.position = new Vector3(-805, 70, -1180);
             if (istween)
               Time.timeScale = 0.7f;
               time_call = 0;
               flick = true;

               canplay = false;
               Time.timeScale = 1;
               if (istween)
               StartCoroutine(cam_move());
               if (PlayerPrefs.GetInt("sound") == 0)
               {print("sound");
                GetComponent<AudioSource>().PlayOneShot(ballrun);}

            			ball.GetComponent<Rigidbody>().AddTorque(500000, 0, 0);
              ball.GetComponent<Rigidbody>().AddForce(0, 0, force_factor);

             shots++;
             index = 0;
             for (; index < angle.length; index++)
             {
               time_call += 0.07f;
               StartCoroutine(action((float)angle[index]));
             }
           }
         }
         angle.Clear();
        }
        else if (Input.GetMouseButton(0) )
        {endPos = Input.mousePosition;
        angle.Add(Mathf.Atan2(endPos.y-startPos.y, endPos.x-startPos.x) * 180 / Mathf.PI);
      }
}

// The opponent needs no input: it throws in the same frame that canplay turns true on its turn.
if (canplay && !p1turn)
{
  hideballbar = true;
  menuscript.istilt = false;

  angle.Clear();
  startPos = Input.mousePosition;
  if (!istween)
    transform.position = new Vector3(-805, 70, -1180);
  if (istween)
    Time.timeScale = 0.7f;

    time_call = 0;
    flick = true;

    canplay = false;
    Time.timeScale = 1;
    if (istween)
    StartCoroutine(cam_move());
    if (PlayerPrefs.GetInt("sound") == 0)
    {print("sound");
     GetComponent<AudioSource>().PlayOneShot(ballrun);}

    ball.GetComponent<Rigidbody>().AddTorque(500000, 0, 0);
      // Direction (r, 0, 1) × force_factor, where r is drawn between -_aiRangeValue and
      // +_aiRangeValue, so only the opponent's throw gets a random sideways part.
      ball.GetComponent<Rigidbody>().AddForce((Vector3.forward+new Vector3(UnityEngine.Random.Range(_aiRangeValue, -_aiRangeValue), 0, 0)) * force_factor);
    shots++;

    index = 0;
    for (; index < angle.length; index++)
    {
      time_call += 0.07f;
      StartCoroutine(action((float)angle[index]));
      print(action((float)angle[index]));
    }

    angle.Clear();
    endPos = Input.mousePosition;
    angle.Add(Mathf.Atan2(endPos.y-startPos.y, endPos.x-startPos.x) * 180 / Mathf.PI);

  }
}
}







public virtual void tiltbnd() {
  closetilt = false;
  print("i m " + closetilt);
}

public virtual void speedup() {

}

public virtual void hit_pin() {
 // Plays without checking the sound preference.
 GetComponent<AudioSource>().PlayOneShot(hitss);
}

public virtual IEnumerator game_over() {
 if (PlayerPrefs.GetInt("sound") == 0)
   GetComponent<AudioSource>().PlayOneShot(go_clap);

 // Scaled-time wait, so it stalls while timeScale is 0.
 yield return new WaitForSeconds(2);
 show_gameover = true;
}


public virtual void score_calculator() {
  // Per-frame sums for the ten regular frames; the bonus slots 10 and 11 only enter totals through
  // the look-ahead below.
  for (var x = 0; x < 10; x++)
  {
    tscore1[x] = score1[x] + score11[x];

    tscore2[x] = score2[x] + score22[x];
  }

  total1 = tscore1[0] + tscore1[1] + tscore1[2] + tscore1[3] + tscore1[4] + tscore1[5] + tscore1[6] + tscore1[7] + tscore1[8] + tscore1[9];
  total2 = tscore2[0] + tscore2[1] + tscore2[2] + tscore2[3] + tscore2[4] + tscore2[5] + tscore2[6] + tscore2[7] + tscore2[8] + tscore2[9];

  // A strike (score1[i] = 10) adds the next frame's values, or 10 plus the frame after that when
  // the next frame is also a strike; a spare adds the next frame's first value. Frames 10, 10, 4
  // give a base of 24, plus 14 for i = 0 and 4 for i = 1, so 42.
  for (var i = 0; i < 10; i++)
  {
    if (score1[i] == 10)
      if (score1[i+1] == 10)
        total1 = total1 + 10 + score1[i+2];
      else
        total1 = total1 + score1[i+1] + score11[i+1];
    else if(tscore1[i] == 10)
      total1 += score1[i+1];

    if (score2[i] == 10)
      if (score2[i+1] == 10)
        total2 = total2 + 10 + score2[i+2];
      else
        total2 = total2 + score2[i+1] + score22[i+1];
    else if(tscore2[i] == 10)
      total2 += score2[i+1];

  }
}

//Machine

public virtual IEnumerator delay_pin_check() {
  // Scaled seconds, so a paused game delays the pin check as well.
  yield return new WaitForSeconds(1);
  check_pins = true;
}

//........pin machine


public virtual void spawn_ball() {
     // The checks run in order and ball keeps the last one instantiated, so each preference at 0
     // that comes later overrides the x position. If none is 0, ball is not replaced.
     if (PlayerPrefs.GetInt("softball") == 0)
      ball = Instantiate(ball_pre, new Vector3(-807.6f, -106.7f + 150, -1285f), Quaternion.identity) as GameObject;
      if (PlayerPrefs.GetInt("hardball") == 0)
      ball = Instantiate(ball_pre, new Vector3(-800.7f, -106.7f + 150, -1285f), Quaternion.identity) as GameObject;
      if (PlayerPrefs.GetInt("resinball") == 0)
      ball = Instantiate(ball_pre, new Vector3(-803.2f, -106.7f + 150, -1285f), Quaternion.identity) as GameObject;
}

public virtual void pick_pins() {
  // Child order defines pin numbering; the rack prefab needs at least ten children.
  pin1 = pin.transform.GetChild(0).gameObject;
  pin2 = pin.transform.GetChild(1).gameObject;
  pin3 = pin.transform.GetChild(2).gameObject;
  pin4 = pin.transform.GetChild(3).gameObject;
  pin5 = pin.transform.GetChild(4).gameObject;
  pin6 = pin.transform.GetChild(5).gameObject;
  pin7 = pin.transform.GetChild(6).gameObject;
  pin8 = pin.transform.GetChild(7).gameObject;
  pin9 = pin.transform.GetChild(8).gameObject;
  pin10 = pin.transform.GetChild(9).gameObject;
}

public virtual void delaycam() {
  // Invoked by regen 1.5 s after the turn flips.
  transform.position = new Vector3(-805, 95, -1180);
}

/// <summary>
/// The 3 s wait lets the score settle before the turn passes. The lane then resets, the camera
/// returns, and play resumes later from cam_back.
/// </summary>
public virtual IEnumerator regen() {
  yield return new WaitForSeconds(3);
  if (!game_ended)
  {

  // Flipped first, so from here on p1turn names the next thrower; !p1turn below means player 1 has
  // just thrown and the frame is closing.
  p1turn = !p1turn;
  Invoke("delaycam", 1.5f);
  StartCoroutine(cam_back());

    if (!p1turn)
    {
      hideballbar = true;
      spawn_ball();
    }
   if (p1turn)
   {
     hideballbar = true;
     // Same last-match-wins order as spawn_ball, applied to the ball's texture.
     if (PlayerPrefs.GetInt("purple") == 0)
    ball.GetComponent<Renderer>().material.mainTexture = tex1;
      if (PlayerPrefs.GetInt("red") == 0)
    ball.GetComponent<Renderer>().material.mainTexture = tex2;
      if (PlayerPrefs.GetInt("blue") == 0)
    ball.GetComponent<Renderer>().material.mainTexture = tex3;
     // The opponent has just thrown this ball down the lane: back to rest on its spot.
     ball.transform.position = new Vector3(-803.2f, -106.7f + 150, -1285f);
     ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
   }


    // Kept off until cam_back runs after the score card is dismissed.
    canplay = false;

  if (PlayerPrefs.GetInt("Adds", 0) == 0)
  AdsManager.Instance.NativeaSmalldestroy();
  Destroy(pin1);
  pin1 = null;
  Destroy(pin2);
  pin2 = null;
  Destroy(pin3);
  pin3 = null;
  Destroy(pin4);
  pin4 = null;
  Destroy(pin5);
  pin5 = null;
  Destroy(pin6);
  pin6 = null;
  Destroy(pin7);
  pin7 = null;
  Destroy(pin8);
  pin8 = null;
  Destroy(pin9);
  pin9 = null;
  Destroy(pin10);
  pin10 = null;

  // A fresh rack at the Start position, re-cached at once so the next settle check sees the new
  // pins.
  pin = Instantiate(pin_pre, new Vector3(-804.5f, -105.56f + 150, 49.5f), Quaternion.identity) as GameObject;
  pick_pins();
  StartCoroutine(machine_move());
  // Records who just threw, so the score card can star that player's row.
  if (p1turn)
    p1_threw = false;
  if (!p1turn)
    p1_threw = true;
  show_score = true;
  // Freezes play behind the score card. The cam_back started above cannot reach its one-second
  // mark until the tap on the card restores timeScale.
  Time.timeScale = 0;



  if (!p1turn)
   {
     score_calculator();
    tscore1[wari1] = score1[wari1] + score11[wari1];
    Debug.Log("tscore1[wari1] "+tscore1[wari1]);
    Debug.Log("total1 "+total1);
    Debug.Log("total2 "+total2);
    Debug.Log("score1 "+score1);
    Debug.Log("score11 "+score11);
    Debug.Log("score2 "+score2);
    Debug.Log("score22 "+score22);
    Debug.Log("wari1 "+wari1);
    Debug.Log("wari2 "+wari2);
    if (tscore1[wari1] == 10)
    { if (score1[wari1] == 10)
      print("strike");
    else
      print("spare");
    }
    tscore1[wari1] = score1[wari1] + score11[wari1];
    // From the last frame onward, the game ends unless that frame totals 10 (a strike earns a bonus
    // frame, two at most), and at once when player 1 is behind. Otherwise both frame indexes move
    // forward together.
    if (wari1 >= 9)
    {
      // Example: at wari1 = 9 a throw of 7 ends the game and moves wari1 to 10 past wari2 = 9. A
      // 10 while ahead moves both to 10 for a bonus frame.
      if (tscore1[wari1] != 10 || total1 < total2 || wari1 == 11)
      {tscore1[9] = score1[9] + score11[9];
      score_calculator();
      wari1++;
      calls = (int)Time.fixedTime;

      Invoke("game_over", 0);
    }

      else
      {
        wari1++;
        wari2 = wari1;
      }
    }
    else
    {
      wari1++;
      wari2 = wari1;
    }
  }
    // Reset so the next settle check counts from a full rack.
    remaining = 10;
   // game_ended is cleared only while player 1 is ahead. It is set once the game is over (only its end
   // moves wari1 past wari2), whoever leads, and then regen does nothing more and play stays off.
   if (total1 > total2 && p1turn)
   {
    print("inside");
    game_ended = false;
   }
   if (wari1 > wari2)
  {
    print("inside");
    game_ended = true;
  }
  if (!game_ended)
  {
  // When menuscript.spare or menuscript.strike is set, the slots of the frame about to be played
  // are zeroed and the totals recomputed.
  if (menuscript.spare)
  {
    score11[wari2] = 0;
    score1[wari1] = 0;
    tscore2[wari2] = 0;
    tscore1[wari1] = 0;
    score_calculator();
  }
  if (menuscript.strike)
  {
    score1[wari1] = 0;
    score11[wari1] = 0;
    tscore2[wari2] = 0;
    tscore1[wari1] = 0;
    score_calculator();
  }
}
}
}

public virtual IEnumerator action(float power) {
 // Swipe samples between 0 and 88 degrees push right with (180 − angle) × swing_factor; samples
 // between 92 and 180 push left with angle × swing_factor. Near-vertical and downward samples do
 // nothing. Mirror angles push equally: 60 and 120 both give 120 × 60 = 7200.
 if (power > 0 && power < 88)
 if (flick)
 {
   // Checked before the wait, while the ball is tested for null after it, since regen may have
   // replaced it meanwhile.
   yield return new WaitForSeconds(time_call);
   if (ball != null)
   {
     // Halving x velocity before each push makes earlier steering fade, and zeroing y keeps the
     // ball on the lane.
     ball.GetComponent<Rigidbody>().velocity = new Vector3(ball.GetComponent<Rigidbody>().velocity.x/2, 0, ball.GetComponent<Rigidbody>().velocity.z);
     ball.GetComponent<Rigidbody>().AddForce(Vector3.right * (180-power) * swing_factor);
     ball.GetComponent<Rigidbody>().AddTorque(500000, 0, 0);
    }
}

if (power > 92 && power < 180)
if (flick)
{
yield return new WaitForSeconds(time_call);
if (ball != null)
{
    ball.GetComponent<Rigidbody>().velocity = new Vector3(ball.GetComponent<Rigidbody>().velocity.x/2, 0, ball.GetComponent<Rigidbody>().velocity.z);
    ball.GetComponent<Rigidbody>().AddForce(Vector3.left * power * swing_factor);
    ball.GetComponent<Rigidbody>().AddTorque(500000, 0, 0);
  }
}
}


public virtual IEnumerator cam_move() {

  // The tween down toward the pins starts 0.4 s after release.
  yield return new WaitForSeconds(0.4f);
  iTween.MoveTo(gameObject, new Vector3(-804, 248, 900), 6.5f);

  iTween.RotateTo(gameObject, new Vector3(10, 0, 0), 6.5f);

}

/// <summary>
/// Play and the ball bar come back 1 s into the 2 s return move, unless the game is over.
/// </summary>
public virtual IEnumerator cam_back() {
  iTween.MoveTo(gameObject, new Vector3(-817, 95, -1180), 2);
  iTween.RotateTo(gameObject, new Vector3(5, 0, 0), 2);
  yield return new WaitForSeconds(1);
  canplay = !game_ended;
  hideballbar = game_ended;
}

public virtual IEnumerator machine_move() {
  if (menuscript.ismachine)
  {
    // Lowers the pin machine onto the new rack and lifts it after one second; menuscript.ismachine
    // only chooses the z position.
    iTween.MoveTo(machine1, new Vector3(-804, 80, 1186.8f), 1);

    yield return new WaitForSeconds(1);
    iTween.MoveTo(machine1, new Vector3(-804, 151, 1186.8f), 1);
  }
  else
  {
    iTween.MoveTo(machine1, new Vector3(-804, 80, 1193), 1);

    yield return new WaitForSeconds(1);
    iTween.MoveTo(machine1, new Vector3(-804, 151, 1193), 1);
  }
}

public virtual void OnGUI() {
  // On a 1920×1200 screen rx = ry = 1.5. Other aspect ratios stretch the layout unevenly.
  float rx = Screen.width / native_width;
  float ry = Screen.height / native_height;
  GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3(rx, ry, 1) );

   // One overlay at a time, by priority: game over (human or AI variant), then pause, then the
   // in-play display.
   if (show_gameover && !menuscript.aimode)
  {

    GUI.DrawTexture(new Rect(0, 0, native_width, native_height), dark);
    GUI.DrawTexture(new Rect(155, 179, 970, 442), gameover);

    if (total1 > total2)
      GUI.Label(new Rect(0, 310, native_width, 100), PlayerPrefs.GetString("playername") + " WINS", gos);
    else if (total1 < total2)
      GUI.Label(new Rect(0, 310, native_width, 100), PlayerPrefs.GetString("opponentname") + " WINS", gos);
    else if (total1 == total2)
      GUI.Label(new Rect(0, 310, native_width, 100), "GAME DRAW...", gos);

    if (GUI.Button(new Rect(170, 300, 242, 84), string.Empty, mmenu))
    {
      flick = false;
      movenow = false;
      if (PlayerPrefs.GetInt("sound") == 0)
        GetComponent<AudioSource>().PlayOneShot(hit_sound);
     // Scene 0 is loaded for the menu button; restart reloads the current scene, so Start sets
     // everything up again.
     Application.LoadLevel(0);
    }
    if (GUI.Button(new Rect(170, 400, 242, 84), string.Empty, restart))
    {
      if (PlayerPrefs.GetInt("sound") == 0)
     GetComponent<AudioSource>().PlayOneShot(hit_sound);
     Application.LoadLevel(Application.loadedLevelName);
    }
  }

  else if (show_gameover && menuscript.aimode)
  {
    // The first pass that draws a result fires the ad calls and clears isads, so they run once per
    // game-over screen.
    GUI.DrawTexture(new Rect(0, 0, native_width, native_height), dark);
    if (total1 > total2)
    {
      GUI.DrawTexture(new Rect(155, 179, 970, 442), gamewin);
      if (isads)
      {
        if (PlayerPrefs.GetInt("Adds", 0) == 0)
        {
        AdsManager.Instance.nativeaddmediumtopright();
        AdsManager.Instance.nativeaddsmallbuttomright();
        AdsManager.Instance.ShowHeyzappAmobStartapp();
      }
        isads = false;
      }
    }
    if (total1 < total2)
      {
        if (isads)
        {
          if (PlayerPrefs.GetInt("Adds", 0) == 0)
          {
          AdsManager.Instance.nativeaddmediumtopright();
          AdsManager.Instance.nativeaddsmallbuttomright();
          AdsManager.Instance.ShowHeyzappAmobStartapp();
        }
          isads = false;
        }
        GUI.DrawTexture(new Rect(155, 179, 970, 442), gamelose);
      }
    if(total1 == total2)
    {

      if (isads)
      {
        if (PlayerPrefs.GetInt("Adds", 0) == 0)
        {
        AdsManager.Instance.nativeaddmediumtopright();
        AdsManager.Instance.nativeaddsmallbuttomright();
        AdsManager.Instance.ShowHeyzappAmobStartapp();}
        Debug.Log("love");
        isads = false;
      }
      GUI.DrawTexture(new Rect(155, 179, 970, 442), gamedraw);
    }

    if (GUI.Button(new Rect(170, 300, 242, 84), string.Empty, mmenu))
    {
      flick = false;
      movenow = false;
      if (PlayerPrefs.GetInt("sound") == 0)
        GetComponent<AudioSource>().PlayOneShot(hit_sound);
      Application.LoadLevel(0);
    }
    if (GUI.Button(new Rect(170, 400, 242, 84), string.Empty, restart))
    {
      if (PlayerPrefs.GetInt("sound") == 0)
      GetComponent<AudioSource>().PlayOneShot(hit_sound);
     Application.LoadLevel(Application.loadedLevelName);
    }
  }

  else if (ispaused)
  {
    GUI.DrawTexture(new Rect(0, 0, native_width, native_height), dark);
    // Centred horizontally and raised 60 pixels above the vertical centre.
    GUI.DrawTexture(new Rect(native_width / 2 - gamepaused.width / 2, native_height / 2 - gamepaused.height / 2 - 60, gamepaused.width, gamepaused.height), gamepaused);

    if (GUI.Button(new Rect(140, 310, 242, 84), string.Empty, mmenu))
    {
      if (PlayerPrefs.GetInt("sound") == 0)
        GetComponent<AudioSource>().PlayOneShot(hit_sound);
     Application.LoadLevel(0);
    }
    if (GUI.Button(new Rect(140, 410, 242, 84), string.Empty, restart))
    {
      if (PlayerPrefs.GetInt("sound") == 0)
      GetComponent<AudioSource>().PlayOneShot(hit_sound);
         Application.LoadLevel(Application.loadedLevelName);
    }

    if (GUI.Button(new Rect(140, 200, 242, 84), string.Empty, resume ))
    {
      // Resume closes the native ads and sets timeScale back to 1 itself, without going through
      // the Escape toggle.
      AdsManager.Instance.Nativeamediumdestroy();
      AdsManager.Instance.NativeaSmalldestroy();
      if (PlayerPrefs.GetInt("sound") == 0)
      GetComponent<AudioSource>().PlayOneShot(hit_sound);
       ispaused = false;
       Time.timeScale = 1;

    }
  }

  else
  {
        if (help_show)
        {
          GUI.DrawTexture(new Rect(0, 0, native_width, native_height), dark);
          GUI.DrawTexture(new Rect(0, 0, native_width, native_height), help_bg);
          // An invisible full-screen button, so a tap anywhere dismisses help and stores "ft".
          if (GUI.Button(new Rect(0, 0, native_width, native_height), string.Empty, ls))
          {
            help_show = false;
            PlayerPrefs.SetInt("ft", 1);
          }
        }
         if (show_score)
         {
           GUI.DrawTexture(new Rect(0, 0, native_width, native_height), dark);
           // A tap anywhere restores time and starts cam_back, which gives control back after one
           // second.
           if (GUI.Button(new Rect(0, 0, native_width, native_height), string.Empty, ls))
           {
             show_score = false;
             Time.timeScale = 1;
             StartCoroutine(cam_back());
           }
           // Recomputed on every GUI pass, so the card always matches the arrays.
           score_calculator();
           if (p1_threw)
           {
             GUI.DrawTexture(new Rect(160, 100, 960, 203), sc1_star);
             GUI.DrawTexture(new Rect(160, 426, 960, 203), sc2);
           }
           else
           {
             GUI.DrawTexture(new Rect(160, 100, 960, 203), sc1);
             GUI.DrawTexture(new Rect(160, 426, 960, 203), sc2_star);
           }
           GUI.Label(new Rect(300, 95, 110, 131), PlayerPrefs.GetString("playername"), ls);
           GUI.Label(new Rect(300, 421, 110, 131), PlayerPrefs.GetString("opponentname"), ls);
           // Columns 76 pixels apart from x = 266; the second small value sits 37 pixels right.
           // Frame i = 3 lands at x = 494.
           for (var i = 0; i < 10; i++)
           {
            GUI.Label(new Rect(266 + 76 * i, 188, 36, 33), score1[i].ToString(), sls);
            GUI.Label(new Rect(266 + 76 * i + 37, 188, 36, 33), score11[i].ToString(), sls);

            GUI.Label(new Rect(266 + 76 * i, 215, 75, 55), tscore1[i].ToString(), ls);

            GUI.Label(new Rect(266 + 76 * i, 513, 36, 33), score2[i].ToString(), sls);
            GUI.Label(new Rect(266 + 76 * i + 37, 513, 36, 33), score22[i].ToString(), sls);
            GUI.Label(new Rect(266 + 76 * i, 540, 75, 55), tscore2[i].ToString(), ls);
           }
           GUI.Label(new Rect(1025, 180, 75, 88), total1.ToString(), ls);
           GUI.Label(new Rect(1025, 505, 75, 88), total2.ToString(), ls);
         }


         else
         {
           if (GUI.Button(new Rect(50, 150, 100, 100), string.Empty, pause))
           {
             if (PlayerPrefs.GetInt("Adds", 0) == 0)
             {AdsManager.Instance.ShowUnityHeyzappapplovinStartappadmob();
             AdsManager.Instance.nativeaddmediumtopright();
             AdsManager.Instance.nativeaddsmallbuttomright();
            }
             Time.timeScale = 0;
             ispaused = true;
           }
              // The _wari background marks the side whose turn it is.
              if (p1turn)
             {
               GUI.DrawTexture(new Rect(0, 10, score_bg_left_wari.width, score_bg_left_wari.height), score_bg_left_wari);
               GUI.DrawTexture(new Rect(native_width - score_bg_rite.width, 10, score_bg_rite.width, score_bg_rite.height), score_bg_rite);
             }
             else
             {
               GUI.DrawTexture(new Rect(0, 10, score_bg_left.width, score_bg_left.height), score_bg_left);
               GUI.DrawTexture(new Rect(native_width - score_bg_rite_wari.width, 10, score_bg_rite_wari.width, score_bg_rite_wari.height), score_bg_rite_wari);
             }


             if (!menuscript.aimode && !menuscript.ispractice)
             {
               GUI.Label(new Rect(0, 10, 220, 131), PlayerPrefs.GetString("playername"), ns);
               GUI.Label(new Rect(1060, 10, 220, 131), PlayerPrefs.GetString("opponentname"), ns);
             }
             else if (menuscript.aimode)
             {
              GUI.Label(new Rect(0, 10, 220, 131), PlayerPrefs.GetString("playername"), ns);
              GUI.Label(new Rect(1056, 10, 220, 131), PlayerPrefs.GetString("opponentname"), ns);
             }
             else if (!menuscript.aimode && menuscript.ispractice)
             {
              GUI.Label(new Rect(0, 10, 220, 131), "Player 1", ns);
              GUI.Label(new Rect(1060, 10, 220, 131), "Player 2", ns);
             }

             GUI.Label(new Rect(225, 10, 110, 131), total1.ToString(), ns);
             GUI.Label(new Rect(945, 10, 110, 131), total2.ToString(), ns);

             GUI.DrawTexture(new Rect(640 - frame_bg.width / 2, 10, frame_bg.width, 70), frame_bg);
            // Frame numbers are shown 1-based.
            if (p1turn)
              GUI.Label(new Rect(0, 10, native_width, 70), "FRAME : " + (wari1 + 1), ls);
            else
              GUI.Label(new Rect(0, 10, native_width, 70), "FRAME : " + (wari2 + 1), ls);


               // badge_scale grows by half of deltaTime, so the badge reaches full size after about 2 s
               // and then hands over to the frozen score screen.
               if (spare_show)
               {
                 badge_scale += Time.deltaTime / 2;
                 badge_width = Mathf.Lerp(0, spare.width, badge_scale);
                 badge_height = Mathf.Lerp(0, spare.height, badge_scale);
                 GUI.DrawTexture(new Rect(native_width/2-badge_width/2, native_height/2-badge_height/2, badge_width, badge_height), spare);
                 // Lerp clamps its factor to 1, so the width equals the texture width exactly once
                 // badge_scale reaches 1.
                 if (badge_width == spare.width)
                 {
                   spare_show = false;
                   badge_scale = 0;
                   Time.timeScale = 0;
                   show_score = true;
                 }
               }


               else if (strike_show)
               {
                 badge_scale += Time.deltaTime / 2;
                 badge_width = Mathf.Lerp(0, strike.width, badge_scale);
                 badge_height = Mathf.Lerp(0, strike.height, badge_scale);
                GUI.DrawTexture(new Rect(native_width/2-badge_width/2, native_height/2-badge_height/2, badge_width, badge_height), strike);
                if (badge_width == strike.width)
                {
                  strike_show = false;
                  badge_scale = 0;
                  Time.timeScale = 0;
                  show_score = true;
                }
              }


              else if(pin_show)
              {
                 badge_scale += Time.deltaTime / 2;
                 // remaining = 0 always goes to the strike badge, so 10 − remaining stays within 0
                 // to 9, the indexes of pc.
                 badge_width = Mathf.Lerp(0, pc[10-remaining].width, badge_scale);
                 badge_height = Mathf.Lerp(0, pc[10-remaining].height, badge_scale);
                GUI.DrawTexture(new Rect(native_width/2-badge_width/2, native_height/2-badge_height/2, badge_width, badge_height), pc[10-remaining]);
                if (badge_width == pc[10-remaining].width)
                {
                  pin_show = false;
                  badge_scale = 0;
                  Time.timeScale = 0;
                  show_score = true;
                }
              }
            }
    }
}

public virtual void showballselectiondown() {
  // Update hides this panel again on any frame where hideballbar is true.
  ballselection.SetActive(true);
}

public virtual void changecam() {
// Switches between the tweened and the fixed camera for the next throws.
if (istween)
  istween = false;
else if (!istween)
  istween = true;

}

public virtual void Main() {
}

}
