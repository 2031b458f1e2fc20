/*
 * Lets the player aim a physics jump at the mouse. Pressing while grounded opens a force slider,
 * and its ScaleMov.myDelegate callback drives updateForce. While the button is held, updateForce
 * previews the arc as a LineRenderer; releasing applies a velocity scaled by the slider's force.
 * IsGrounded casts two rays from the collider's bottom corners and gates every jump. Contacts with
 * tagged objects play landing sounds, collect coins and keys, store checkpoints or call
 * LifeStatus, which spends a life and deactivates the player until RespawnPlayer restores it.
 * StaticVariables.canControl gates input, and the delegate subscribed in Start is released in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;

namespace Dallatia{
public class PropulsionPad : MonoBehaviour
{
	public Color trajectoryColor = Color.red;
	[Space(2)]
	public bool showTrajectory = true;

	/// <summary>
	/// Seconds passed to TrajectoryMath.CalculateVelocity for reaching the target; the pad only
	/// counts as active while this is above zero.
	/// </summary>
	public float reachTime = 1.5f;
	public float maxHeight = 5;
	public float maxDistance = 5;
	/// <summary>
	/// life holds the remaining lives. LifeStatus spends them, rewarded ads add them, and the
	/// lifeNo1..3 icons follow the value.
	/// </summary>
	[Space(2)]
	public int life;
	/// <summary>
	/// Rays start 0.1 above the collider bottom and are this plus 0.1 long, so they probe exactly
	/// this far below the feet (0.1 by default).
	/// </summary>
	public float isGroundedRayLength = 0.1f;
	public float lineRendEndWidth;

	private bool checkpointReached;
	private bool gameover;
	/// <summary>
	/// Static, so the count is shared by all instances and survives scene loads.
	/// </summary>
	public static int totalDeaths;
	private float force;
	/// <summary>
	/// Wait before the line starts shrinking. Update sets 0.001 s while vertical speed is between 0
	/// and 3, and 0.1 s otherwise.
	/// </summary>
	private float lineRemoveDelay = 0.01f;
	/// <summary>
	/// Latches on the first hurdle contact so one hit costs one life; RespawnPlayer clears it.
	/// </summary>
	private bool isHitted;

	/// <summary>
	/// soundExecuted is false from a release until the first landing sound, so each jump plays one
	/// landing sound.
	/// </summary>
	private bool isMouseDown,isGrounded,soundExecuted;
	private bool hasJumped,inAir;

	/// <summary>
	/// isLineRemove stays true while the line shrinks, and isRemoved aborts that shrinking.
	/// </summary>
	private bool  isLineDraw,isLineRemove,isRemoved;
	private Rigidbody2D rigid;
	public static int totalPerfectLand;

	private LineRenderer lineRend;

	private LevelComplete LevelComponent;
	private Gameover GameoverComponent;
	private Cage cageComponent;
	private Audio audioComponent;

	private Vector3 pos;
	private Vector3 forcedVelocity,previousPos;
	private Vector3 checkpointPos;

	private GameObject pauseButton;
	public GameObject GameManager,lifeOverPanel,controlPanel;

	public LayerMask layerMaskForGrounded;
	public Vector3 childPlayerPos;

	public bool DrawPredictionLine;

	/// <summary>
	/// totalVert is the vertex count of the last drawn line; reducetotalVert counts down from it
	/// during removal.
	/// </summary>
	[Space(2)]
	public int totalVert,reducetotalVert;


	[Space(2)]
	public GameObject deathEffect,drownEffect,coinEffect,keyEffect;

	public GameObject forceSlider;
	public ScaleMov forceSliderComponent;

	[Space(2)]
	public GameObject lifeNo1,lifeNo2,lifeNo3;

	private bool isLeftLegGrounded,isRightLegGrounded;

	/// <summary>
	/// Set in IsGrounded: -1 means only the right ray hits, 1 only the left, 0 both and 2 neither.
	/// </summary>
	private int direction;

	// Use this for initialization
	protected virtual void Start ()
	{
		LevelComponent = GameManager.GetComponent<LevelComplete> ();
		GameoverComponent = GameManager.GetComponent<Gameover> ();
		audioComponent = GameManager.GetComponent<Audio> ();

		lineRend = GetComponent<LineRenderer> ();
		rigid = GetComponent<Rigidbody2D> ();
		// Build index 2 has no pause button or cage, so those lookups are skipped there.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex != 2)
			pauseButton = controlPanel.transform.GetChild (1).gameObject;

		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex != 2)
			cageComponent = GameObject.FindGameObjectWithTag ("Cage").GetComponent<Cage> ();
		ScaleMov.myDelegate += updateForce;
		// Control starts enabled only from build index 3 upward.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex >= 3)
			StaticVariables.canControl = true;
		else
			StaticVariables.canControl = false;

		checkpointReached = false;
		gameover = false;
		isMouseDown = false;
		hasJumped = false;
		soundExecuted = true;
		isHitted = false;


		// Stores the respawn point used when no checkpoint has been reached.
		setPosition ();
		if (StaticVariables.predictLineStatus)
			DrawPredictionLine = true;
		else
			DrawPredictionLine = false;
	}

	/// <summary>
	/// ScaleMov.myDelegate is static, so this unsubscribe stops it from calling a destroyed pad.
	/// </summary>
	void OnDestroy() {
		ScaleMov.myDelegate -= updateForce;
	}

	/// <summary>
	/// Receives the slider value. While the button is held over ground it re-aims at the mouse and
	/// redraws the preview; HandleTrigger sets no velocity then, because isMouseDown is still true.
	/// </summary>
	void updateForce(float v) {
		force = v;

		if(isMouseDown == true && IsGrounded())
		{
			pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			performJump (pos);
		}

		else
		{
			isMouseDown = false;
		}
	}

	/// <summary>
	/// Cancels a pending jump: revokes control, hides and resets the slider, and starts shrinking
	/// the line from its full length.
	/// </summary>
	public void stopJump(){
		ScaleMov.isSliderMov = false;
		StaticVariables.canControl = false;
		hasJumped = isRemoved = false;
		isLineRemove = true;
		reducetotalVert = totalVert;

		// Unity cannot start a coroutine on an inactive object.
		if(gameObject.activeInHierarchy)
			StartCoroutine (StartRemoving());
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex != 2) {
			forceSliderComponent.resetSlider();
			forceSlider.SetActive (false);
			force = 0;
		}	
	}

	// Update is called once per frame
	void Update () {
		// Control was revoked while the slider is still up and line vertices remain, so the jump
		// is cancelled.
		if (StaticVariables.canControl == false && forceSlider.activeInHierarchy && reducetotalVert > 0) {
			stopJump ();
		}

		lineRend.SetVertexCount (0);
		if (!gameover && Input.GetMouseButtonDown (0) && StaticVariables.canControl && IsGrounded()){
			forceSlider.SetActive (true);
			ScaleMov.isSliderMov = true;
			isMouseDown = true;
			lineRend.SetVertexCount (0);
		}

		if(rigid.velocity.y >= 0 && rigid.velocity.y <= 3){
			lineRemoveDelay = 0.001f;
		}
		else
			lineRemoveDelay = 0.1f;


		// Release path: performJump reuses the pos stored by the last updateForce call and the
		// current force, so force is zeroed only afterwards.
		if(!gameover && Input.GetMouseButtonUp (0) && StaticVariables.canControl && IsGrounded()){
			lineRend.SetVertexCount (0);
			soundExecuted = false;
			isMouseDown = false;
			performJump (pos);
			audioComponent.jumpSound ();
			hasJumped = true;
			inAir = true;
			pos.z = 0;

			ScaleMov.isSliderMov = false;
			force = 0;
			forceSliderComponent.resetSlider();
			forceSlider.SetActive (false);
		}

		// Landing after a jump clears the line at once, unless an animated removal is already
		// running.
		if(IsGrounded() && !isLineRemove && hasJumped){
			hasJumped = isRemoved = false;
			isLineRemove = true;
			StopCoroutine ("RemoveLineRendering");
			lineRend.SetVertexCount(0);
		}

		// A watched rewarded ad grants a life, shows the icon for the new count (0 becomes 1 and
		// shows lifeNo1), then respawns.
		if(AdmobReward.isWatched){
			AdmobReward.isWatched = false;
			life++;
			if(life == 1){
				lifeNo1.gameObject.SetActive(true);
			}
			else if(life == 2){
				lifeNo2.gameObject.SetActive(true);
			}
			else if(life == 3){
				lifeNo3.gameObject.SetActive(true);
			}

			RespawnPlayer();
		}
	}

	/// <summary>
	/// Setting isRemoved makes a running StartRemoving loop exit at its next check.
	/// </summary>
	public void RemoveLineQuick(){
		isRemoved = true;
		isLineRemove = false;
		isLineDraw = false;
		lineRend.SetVertexCount(0);
	}

	/// <summary>
	/// After the delay, removes one vertex per frame. With totalVert 45 it runs 46 frames, setting
	/// counts 45 down to 0.
	/// </summary>
	IEnumerator StartRemoving (){


		yield return new WaitForSeconds(lineRemoveDelay);

		while(reducetotalVert >= 0){
			if(!isRemoved)
				yield return StartCoroutine (RemoveLineRendering());
			else
				break;
		}
		// A removal that runs to the end clears isLineRemove, which re-enables the landing check
		// in Update.
		if(reducetotalVert <= 0)
			isLineRemove = false;
	}
	IEnumerator RemoveLineRendering(){
		lineRend.SetVertexCount(reducetotalVert);
		reducetotalVert--;

		yield return null;
	}

	/// <summary>
	/// Bounds are the world-space box. The rays follow -transform.up, so they tilt with the body,
	/// and the second ray sits 0.62 right of the box's left edge.
	/// </summary>
	private bool IsGrounded() 
	{
		//left leg ray
		Vector3 leftLineStart = transform.position;
		leftLineStart.x = GetComponent<PolygonCollider2D>().bounds.min.x + 0.02f;
		leftLineStart.y = GetComponent<PolygonCollider2D>().bounds.min.y + 0.1f;
		float lineLength = isGroundedRayLength +0.1f;

		isLeftLegGrounded = Physics2D.Raycast (leftLineStart, -transform.up, lineLength, layerMaskForGrounded.value);

		//right leg ray
		Vector3 rightLineStart = transform.position;
		rightLineStart.x = GetComponent<PolygonCollider2D>().bounds.min.x + 0.62f;
		rightLineStart.y = GetComponent<PolygonCollider2D>().bounds.min.y + 0.1f;

		isRightLegGrounded = Physics2D.Raycast (rightLineStart, -transform.up, lineLength, layerMaskForGrounded.value);
		
		if(!isLeftLegGrounded && isRightLegGrounded){
			direction = -1;
		}

		else if(isLeftLegGrounded && !isRightLegGrounded){
			direction = 1;
		}

		else if(isLeftLegGrounded && isRightLegGrounded){
			direction = 0;
		}

		else if(!isLeftLegGrounded && !isRightLegGrounded){
			direction = 2;
		}

		// True if either leg's ray hits the grounded layers.
		if(isLeftLegGrounded == true)
			return isLeftLegGrounded;
		if(isRightLegGrounded == true)
			return isRightLegGrounded;

		return false;
	}

	private void performJump(Vector3 dest) {
		HandleTrigger(gameObject, GetComponent<Collider2D>().bounds, dest);
	}

	/// <summary>
	/// The velocity carries the body's bounds centre to dest in reachTime seconds, before force
	/// scaling.
	/// </summary>
	private void HandleTrigger(GameObject gameObject, Bounds bounds, Vector3 dest)
	{
		if (PropulsionPadActive() == true)
		{

			// calculate maximum height velocity
			float gravity = Physics.gravity.magnitude;
			float maxHeightVelocity = Mathf.Sqrt(2f * gravity * maxHeight);
			float reachHeightTime = 2 * maxHeightVelocity / gravity;

			
			// create constant velocity vector
			Vector3 velocity = TrajectoryMath.CalculateVelocity
			(
				origin: bounds.center,
				dest: dest,
				reachTime: reachTime
			);
			// Force comes from the slider, so force 0.5 halves the launch speed.
			forcedVelocity = velocity * force;

			//if mouse is not down then only give the velocity
			if(isMouseDown == false){
				rigid.velocity = forcedVelocity;
			}


			//draw the trajectory line
			if(DrawPredictionLine && isLineDraw == false){
				isLineDraw = true;
				lineRend.enabled = true;
				DrawTraject (transform.position,forcedVelocity);
			}
			else{
				lineRend.enabled = false;
			}
		}
	}

	/// <summary>
	/// Point count is 90 times force, truncated (force 0.5 gives 45). Each point is one Euler step
	/// of Time.fixedDeltaTime under gravity, drawn at z -0.1.
	/// </summary>
	void DrawTraject(Vector2 startPos,Vector2 startVelocity){
		int t = 90;
		t = (int)(t * force);
		totalVert = t;
		lineRend.SetVertexCount(t);
		Vector2 pos = startPos;
		 Vector2 velocity = startVelocity;
		 Vector2 gravity = new Vector2(Physics.gravity.x, Physics.gravity.y);
		 for (int i = 0; i < t; i ++) {
		 	lineRend.SetPosition(i, new Vector3(pos.x, pos.y, -0.1f));

		 	if(lineRendEndWidth < -0.1f)
		 		lineRendEndWidth += -4 * Time.fixedDeltaTime;

		 	lineRend.SetWidth(0.15f, -0.1f);
			velocity += gravity * Time.fixedDeltaTime;
			pos += velocity * Time.fixedDeltaTime;
		}

		isLineDraw = false;

	}

	/// <summary>
	/// Editor-only preview from the player toward the last aimed point.
	/// </summary>
	void OnDrawGizmos()
	{
		if (showTrajectory && PropulsionPadActive() == true)
		{
			TrajectoryLine.Render(transform.position, pos, reachTime, trajectoryColor);
		}
	}

	private bool PropulsionPadActive()
	{
		return enabled && reachTime > 0f;
	}

	public void ResetLiveAnimBool(){
		lifeNo3.GetComponent<Animator>().SetBool("lifeAnim1",false);
		lifeNo2.GetComponent<Animator>().SetBool("lifeAnim1",false);
		lifeNo1.GetComponent<Animator>().SetBool("lifeAnim1",false);
	}

	/// <summary>
	/// In the tutorial it only plays the sound and cancels the jump, returning before the player is
	/// deactivated.
	/// </summary>
	private void LifeStatus(string triggeredTag)
	{
		if(T_Character.isTutorialRunning == 1)
		{
			if(triggeredTag.Equals("hurdle")){
				audioComponent.knobDeathSound();
			}
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex != 2)
				stopJump();
			return;
		}
		else 
		{
				if(life > 0)
				{
					forceSliderComponent.resetSlider();
					forceSlider.SetActive (false);
					force = 0;

					ScaleMov.isSliderMov = false;
					hasJumped = isRemoved = false;
					isLineRemove = true;
					reducetotalVert = totalVert;

					StartCoroutine (StartRemoving());
					totalDeaths++;
					// Persistent death counter stored in PlayerPrefs under its key.
					PlayerPrefs.SetInt("DeathKisser", PlayerPrefs.GetInt("DeathKisser") + 1);

					if(triggeredTag.Equals("acidHurdle"))
					{
						audioComponent.acidDrownSound();
					}
					if(triggeredTag.Equals("hurdle"))
					{
						audioComponent.knobDeathSound();
					}
					if(triggeredTag.Equals("Explosion"))
					{
						audioComponent.explosionSound();
					}
					life--;
					if(lifeNo1 != null)
					{
						lifeNo1.GetComponent<Animator>().SetBool("ResetLifeAnim",false);
					}
					// Icons follow the remaining count: 3 becomes 2 and animates lifeNo3, while
					// reaching 0 sets gameover and opens the game-over panel instead of the
					// life-over panel.
					if(life == 2)
					{
						pauseButton.SetActive (false);
						GameoverComponent.ActivateLifeOverPanel();
						lifeNo3.GetComponent<Animator>().SetBool("lifeAnim1",true);
					}
					else if(life == 1){
						pauseButton.SetActive (false);
						GameoverComponent.ActivateLifeOverPanel();
						lifeNo2.GetComponent<Animator>().SetBool("lifeAnim1",true);
					}

					else if(life == 0){
						pauseButton.SetActive (false);
						gameover = true; 
						GameoverComponent.LoadGameoverPanel();
						lifeNo1.GetComponent<Animator>().SetBool("lifeAnim1",true);
					}
				}
		}
		// Outside the tutorial this runs even when no life was left to spend. The effect spawned
		// depends on the tag: acid gives the drown effect, anything else the death effect.
		rigid.AddForce (Vector2.down * 100f);
		gameObject.SetActive (false);
		if(triggeredTag.Equals("acidHurdle"))
			Instantiate (drownEffect, transform.position, transform.rotation);
		else 
			Instantiate (deathEffect, transform.position, transform.rotation);
	}

	void OnCollisionEnter2D(Collision2D col){
		if(IsGrounded() && inAir){
			inAir = false;
		}

		// isHitted keeps repeated contacts from costing more than one life before a respawn.
		if(col.gameObject.tag.Equals("hurdle") && !isHitted)
		{	
			isHitted = true;
			LifeStatus("hurdle");

		}
		else if(col.gameObject.tag.Equals("acidHurdle") && !isHitted)
		{	
			isHitted = true;
			LifeStatus("acidHurdle");
		}

		if(col.gameObject.tag.Equals("Platform") && !soundExecuted){
			audioComponent.grassLandSound();
			soundExecuted = true;
		}

		if(col.gameObject.tag.Equals("WoodPlatform") && !soundExecuted)
		{
			audioComponent.woodLandSound();
			soundExecuted = true;
		}

		if(col.gameObject.tag.Equals("HardWoodPlatform") && !soundExecuted)
		{
			audioComponent.hardWoodLandSound();
			soundExecuted = true;
		}

		if(T_Character.isTutorialRunning == 1 && col.gameObject.tag.Equals("TutorialStatus") && !soundExecuted)
		{
			audioComponent.grassLandSound();
			soundExecuted = true;
		}

	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.tag.Equals("Coin")){
			// Destroy is deferred to the end of the frame, so the coin's transform is still
			// readable for the effect.
			Destroy(col.gameObject);
			Instantiate(coinEffect,col.transform.position,col.transform.rotation);
		}
		else if(col.tag.Equals("Key")){
			Cage.isKeyCollected = true;
			Instantiate(keyEffect,col.transform.position,col.transform.rotation);
		}

		// The checkpoint's parent is expected to hold the respawn marker as child 1 and an
		// indicator as child 2.
		if (col.gameObject.tag.Equals ("Checkpoint")) {
			checkpointReached = true;
			checkpointPos = col.transform.parent.GetChild(1).transform.position;

			col.transform.parent.GetChild(2).gameObject.SetActive(true);
		
		}

		if (col.gameObject.tag.Equals ("Explosion")) {
			LifeStatus("Explosion");
		}
	}

	public void LevelCompleted(){
		pauseButton.SetActive (false);
		LevelComponent.LoadLevelComplete ();
	}


	void OnTriggerExit2D(){
		isGrounded = false;
	}

	/// <summary>
	/// Build index 6 respawns by local position, using childPlayerPos.
	/// </summary>
	public void setPosition(){
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex != 6)
			previousPos = transform.position;
		else
			previousPos = childPlayerPos;
    }

	/// <summary>
	/// Acts only when Gameover.rewardedRespawn is set. It restores time, UI and control, and moves
	/// the player to the checkpoint (keeping its z) or to the stored start.
	/// </summary>
	public void RespawnPlayer(){
		if (Gameover.rewardedRespawn) 
		{
			GameoverComponent.GameoverPanel.SetActive (false);
			PauseGame.isPaused = false;
			pauseButton.SetActive (true);
			isHitted = false;
			Time.timeScale = 1;
			RemoveLineQuick();
			lineRend.SetVertexCount(0);
			StaticVariables.canControl = true;
			transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			lifeOverPanel.SetActive (false);
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex != 6) {
				if(!checkpointReached)
					transform.position = previousPos;
				else
					transform.position = new Vector3(checkpointPos.x,checkpointPos.y,transform.position.z);
			}
			else {
				transform.localPosition = previousPos;
				GameoverComponent.ResetMovingPlatform ();
			}
			gameObject.SetActive (true);
			controlPanel.SetActive (true);
			cageComponent.ResetValues ();

			// After a game over the player comes back with one life.
			if (gameover) {
				life = 1;
				gameover = false;
				lifeNo1.SetActive(true);
				lifeNo1.GetComponent<Animator>().SetBool("ResetLifeAnim",true);
			}
		}
	}
}
}
