/*
 * Runs the turn-based fight: every combatant found by the names P1–P3 (heroes) and E1–E5 (enemies)
 * carries one of these sheets, and each sheet holds references to all eight and writes straight
 * into the other sheets' initiativeGain, yourTurn, currentHP and moveClickedCs. Each frame Update
 * adds initiativeGain to a counter, and at 100 characterTurn freezes every counter, then either
 * shows the hero's skills or lets an enemy strike after a pause. GetHit applies the canvas's
 * damage value to the clicked target, resumes initiative and closes the turn. Update also hides
 * dead combatants and shifts the survivors forward, while StatCarrier carries HP between scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class characterSheet : MonoBehaviour {
    public Transform coords;
    public int position = 1;
    public float MaxHP = 100f;
    public float currentHP;
    /// <summary>
    /// Starting value of the initiative counter; a higher value reaches the 100 threshold sooner,
    /// so it orders the first turns.
    /// </summary>
    public int startInitiative;
    public int currentInitiative;
    /// <summary>
    /// Per-frame initiative gain that resumeInitiativeSpeed writes into every sheet; the calling
    /// sheet's value is used for all eight.
    /// </summary>
    public int move = 1;
    /// <summary>
    /// Gain written into every sheet when a turn starts or the fight ends; left at its default 0 it
    /// freezes all counters.
    /// </summary>
    public int stop;

    /// <summary>
    /// Amount added to currentInitiative each frame; other sheets overwrite it through
    /// characterTurn, stopInitiativeForAll and resumeInitiativeSpeed.
    /// </summary>
    public int initiativeGain;
     
    public float speed = 5f;
    public float defense = 5f; // player/enemy defense
    public float damage = 5f; // player/enemy damage
    public GameObject healthbar;

    GameObject canvas;
    GameObject P1; GameObject P2; GameObject P3; GameObject E1; GameObject E2; GameObject E3; GameObject E4; GameObject E5;
    public GameObject P1Skills; public GameObject P2Skills; public GameObject P3Skills;
    /// <summary>
    /// yourTurn is set by characterTurn and cleared by turnOver; turnIndicator is the marker shown
    /// over this combatant while it acts.
    /// </summary>
    public bool yourTurn; public GameObject turnIndicator;
    /// <summary>
    /// Skill panel this hero shows in turn(); the P1Skills–P3Skills fields are the panels that
    /// turnOver and GetHit hide.
    /// </summary>
    public GameObject mySkills;
    GameObject[] PlayerSelection;
    /// <summary>
    /// Slots 1–3 are the hero ranks, with slot3 nearest the enemies, and slots 4–8 are the enemy
    /// ranks, with slot4 in front; each is cached in Start from where that combatant stands.
    /// </summary>
    public Vector2 slot1pos; public Vector2 slot2pos; public Vector2 slot3pos; public Vector2 slot4pos; public Vector2 slot5pos; 
    /// <summary>
    /// Position where this combatant was when its HP ran out, compared against the slots to pick
    /// which survivors to shift forward.
    /// </summary>
    public Vector2 slot6pos; public Vector2 slot7pos; public Vector2 slot8pos; public Vector2 currentPos; public Vector2 deathPos;

    /// <summary>
    /// Set outside this class on a hero; GetHit swaps that hero with the target and then clears the
    /// flag.
    /// </summary>
    public bool moveClickedCs;

    // Start is called before the first frame update
    void Start() {

        // Defaults that the StatCarrier values below overwrite when this object is one of the
        // eight named combatants.
        currentHP = MaxHP;
        currentInitiative = startInitiative;
        initiativeGain = move;

        // GameObject.Find returns only active objects, so all eight combatants and the canvas must
        // be active when any sheet starts.
        canvas = GameObject.Find("CombatCanvas");
        P1 = GameObject.Find("P1"); P2 = GameObject.Find("P2"); P3 = GameObject.Find("P3");
        E1 = GameObject.Find("E1"); E2 = GameObject.Find("E2"); E3 = GameObject.Find("E3"); E4 = GameObject.Find("E4"); E5 = GameObject.Find("E5");
        if (P1Skills != null){ P1Skills.SetActive(false); }
        if (P2Skills != null){ P2Skills.SetActive(false); }
        if (P3Skills != null){ P3Skills.SetActive(false); }
        // Positions are cast to Vector2, dropping z; these snapshots define the slots for the rest
        // of the fight.
        slot1pos = P1.transform.position; slot2pos = P2.transform.position; slot3pos = P3.transform.position; slot4pos = E1.transform.position;
        slot5pos = E2.transform.position; slot6pos = E3.transform.position; slot7pos = E4.transform.position; slot8pos = E5.transform.position;

        // Heroes take only current HP from StatCarrier, so damage carries over between fights
        // while MaxHP keeps its inspector value.
        if(this.gameObject == P1){ currentHP = StatCarrier.SP1HP; }
        if(this.gameObject == P2){ currentHP = StatCarrier.SP2HP; }
        if(this.gameObject == P3){ currentHP = StatCarrier.SP3HP; }
        // For enemies a nonzero carried value sets both current and max HP, so they start full; a
        // carried 0 leaves currentHP at 0, and the first Update hides that enemy.
        if(this.gameObject == E1){ currentHP = StatCarrier.SE1HP; 
            if (currentHP != 0){ MaxHP = StatCarrier.SE1HP; }
        }
        if(this.gameObject == E2){ currentHP = StatCarrier.SE2HP;
            if (currentHP != 0){ MaxHP = StatCarrier.SE2HP; }
        }
        if(this.gameObject == E3){ currentHP = StatCarrier.SE3HP;
            if (currentHP != 0){ MaxHP = StatCarrier.SE3HP; }
        }
        if(this.gameObject == E4){ currentHP = StatCarrier.SE4HP;
            if (currentHP != 0){ MaxHP = StatCarrier.SE4HP; }
        }
        if(this.gameObject == E5){ currentHP = StatCarrier.SE5HP;
            if (currentHP != 0){ MaxHP = StatCarrier.SE5HP; }
        }
    }

    // Update is called once per frame
    void Update() {
        // Positions are read once at the top of the frame, so each comparison below checks where a
        // combatant stood before this frame's shifts and no one is matched twice.
        currentPos = transform.position;
        Vector2 P1Pos = P1.transform.position; 
        Vector2 P2Pos = P2.transform.position; 
        Vector2 P3Pos = P3.transform.position; 
        Vector2 E1Pos = E1.transform.position; 
        Vector2 E2Pos = E2.transform.position; 
        Vector2 E3Pos = E3.transform.position; 
        Vector2 E4Pos = E4.transform.position; 
        Vector2 E5Pos = E5.transform.position; 

            // Health fraction, e.g. 40 of 100 HP gives 0.4, which becomes the health bar's x scale
            // at the end of this block.
            float ratio = currentHP / MaxHP;
            if (ratio <= 0) {
                ratio = 0;
                // A dead combatant can no longer be clicked as a target.
                GetComponent<Button>().interactable = false;
                deathPos = currentPos;
                Debug.Log(currentPos);
                if(gameObject.tag == "Player"){
                    
                    // Front hero died: each hero behind steps up one rank, e.g. A in slot1, B in
                    // slot2, dead C in slot3 leaves B in slot3, A in slot2 and slot1 empty.
                    if(deathPos == slot3pos){ Debug.Log("compare worked");
                        if(P1Pos == slot2pos){P1.transform.position = slot3pos;}
                        if(P2Pos == slot2pos){P2.transform.position = slot3pos;}
                        if(P3Pos == slot2pos){P3.transform.position = slot3pos;}
                        if(P1Pos == slot1pos){P1.transform.position = slot2pos;}
                        if(P2Pos == slot1pos){P2.transform.position = slot2pos;}
                        if(P3Pos == slot1pos){P3.transform.position = slot2pos;}
                    }
                    // Middle hero died: only the slot1 hero moves up; the front hero stays.
                    if(deathPos == slot2pos){ 
                        if(P1Pos == slot1pos){P1.transform.position = slot2pos;}
                        if(P2Pos == slot1pos){P2.transform.position = slot2pos;}
                        if(P3Pos == slot1pos){P3.transform.position = slot2pos;}
                    }
                    
                    // An inactive object gets no further Update calls, so this death handling runs
                    // once.
                    gameObject.SetActive(false);

                }
                if(gameObject.tag == "Enemy"){
                    // Front enemy died: every enemy in slots 5–8 moves one slot toward slot4, e.g.
                    // enemies in slots 5 and 7 end in slots 4 and 6.
                    if(deathPos == slot4pos){ 
                        if(E1Pos == slot5pos){E1.transform.position = slot4pos;}
                        if(E2Pos == slot5pos){E2.transform.position = slot4pos;}
                        if(E3Pos == slot5pos){E3.transform.position = slot4pos;}
                        if(E4Pos == slot5pos){E4.transform.position = slot4pos;}
                        if(E5Pos == slot5pos){E5.transform.position = slot4pos;}
                        if(E1Pos == slot6pos){E1.transform.position = slot5pos;}
                        if(E2Pos == slot6pos){E2.transform.position = slot5pos;}
                        if(E3Pos == slot6pos){E3.transform.position = slot5pos;}
                        if(E4Pos == slot6pos){E4.transform.position = slot5pos;}
                        if(E5Pos == slot6pos){E5.transform.position = slot5pos;}
                        if(E1Pos == slot7pos){E1.transform.position = slot6pos;}
                        if(E2Pos == slot7pos){E2.transform.position = slot6pos;}
                        if(E3Pos == slot7pos){E3.transform.position = slot6pos;}
                        if(E4Pos == slot7pos){E4.transform.position = slot6pos;}
                        if(E5Pos == slot7pos){E5.transform.position = slot6pos;}
                        if(E1Pos == slot8pos){E1.transform.position = slot7pos;}
                        if(E2Pos == slot8pos){E2.transform.position = slot7pos;}
                        if(E3Pos == slot8pos){E3.transform.position = slot7pos;}
                        if(E4Pos == slot8pos){E4.transform.position = slot7pos;}
                        if(E5Pos == slot8pos){E5.transform.position = slot7pos;}
                    }
                    // Each deeper death position shifts only the enemies standing behind it.
                    if(deathPos == slot5pos){ 
                        if(E1Pos == slot6pos){E1.transform.position = slot5pos;}
                        if(E2Pos == slot6pos){E2.transform.position = slot5pos;}
                        if(E3Pos == slot6pos){E3.transform.position = slot5pos;}
                        if(E4Pos == slot6pos){E4.transform.position = slot5pos;}
                        if(E5Pos == slot6pos){E5.transform.position = slot5pos;}
                        if(E1Pos == slot7pos){E1.transform.position = slot6pos;}
                        if(E2Pos == slot7pos){E2.transform.position = slot6pos;}
                        if(E3Pos == slot7pos){E3.transform.position = slot6pos;}
                        if(E4Pos == slot7pos){E4.transform.position = slot6pos;}
                        if(E5Pos == slot7pos){E5.transform.position = slot6pos;}
                        if(E1Pos == slot8pos){E1.transform.position = slot7pos;}
                        if(E2Pos == slot8pos){E2.transform.position = slot7pos;}
                        if(E3Pos == slot8pos){E3.transform.position = slot7pos;}
                        if(E4Pos == slot8pos){E4.transform.position = slot7pos;}
                        if(E5Pos == slot8pos){E5.transform.position = slot7pos;}
                    }
                    if(deathPos == slot6pos){ 
                        if(E1Pos == slot7pos){E1.transform.position = slot6pos;}
                        if(E2Pos == slot7pos){E2.transform.position = slot6pos;}
                        if(E3Pos == slot7pos){E3.transform.position = slot6pos;}
                        if(E4Pos == slot7pos){E4.transform.position = slot6pos;}
                        if(E5Pos == slot7pos){E5.transform.position = slot6pos;}
                        if(E1Pos == slot8pos){E1.transform.position = slot7pos;}
                        if(E2Pos == slot8pos){E2.transform.position = slot7pos;}
                        if(E3Pos == slot8pos){E3.transform.position = slot7pos;}
                        if(E4Pos == slot8pos){E4.transform.position = slot7pos;}
                        if(E5Pos == slot8pos){E5.transform.position = slot7pos;}
                    }
                    if(deathPos == slot7pos){ 
                        if(E1Pos == slot8pos){E1.transform.position = slot7pos;}
                        if(E2Pos == slot8pos){E2.transform.position = slot7pos;}
                        if(E3Pos == slot8pos){E3.transform.position = slot7pos;}
                        if(E4Pos == slot8pos){E4.transform.position = slot7pos;}
                        if(E5Pos == slot8pos){E5.transform.position = slot7pos;}
                    }
                    gameObject.SetActive(false);

                }
            }
            // Caps healing: a negative damage value can push HP above max, e.g. 90 − (−20) = 110,
            // which is reset here to 100 and a full bar.
            if (ratio >= 1) {
                ratio = 1;
                currentHP = MaxHP;
            }
            healthbar.transform.localScale = new Vector3(ratio, healthbar.transform.localScale.y, healthbar.transform.localScale.z);

        // The counter advances once per frame, so turn frequency follows the frame rate; with gain
        // 1 from 0 a turn comes after 100 frames.
        currentInitiative = currentInitiative + initiativeGain;
        // characterTurn freezes every counter, including this one, so no other combatant can start
        // a turn until initiative is resumed; the reset to 0 starts this combatant's next cycle.
        if (currentInitiative >= 100 && currentHP > 0) {
            characterTurn();
            currentInitiative = 0;
        }
    }

    /// <summary>
    /// Writes this sheet's stop value into all eight sheets, ending the initiative race after a
    /// victory or game over.
    /// </summary>
    public void stopInitiativeForAll(){
        P1.GetComponent<characterSheet>().initiativeGain = stop; P2.GetComponent<characterSheet>().initiativeGain = stop; P3.GetComponent<characterSheet>().initiativeGain = stop; 
        E1.GetComponent<characterSheet>().initiativeGain = stop; E2.GetComponent<characterSheet>().initiativeGain = stop; E3.GetComponent<characterSheet>().initiativeGain = stop; 
        E4.GetComponent<characterSheet>().initiativeGain = stop; E5.GetComponent<characterSheet>().initiativeGain = stop;
    }

    /// <summary>
    /// Freezes everyone before acting, so the hero's choice or the enemy's delayed attack is not
    /// interrupted by another turn.
    /// </summary>
    public void characterTurn() {
        P1.GetComponent<characterSheet>().initiativeGain = stop; P2.GetComponent<characterSheet>().initiativeGain = stop; P3.GetComponent<characterSheet>().initiativeGain = stop; 
        E1.GetComponent<characterSheet>().initiativeGain = stop; E2.GetComponent<characterSheet>().initiativeGain = stop; E3.GetComponent<characterSheet>().initiativeGain = stop; 
        E4.GetComponent<characterSheet>().initiativeGain = stop; E5.GetComponent<characterSheet>().initiativeGain = stop;
        yourTurn = true;
        turn();
    }

    /// <summary>
    /// Enemies always take the else branch; heroes get their skill panel and indicator and wait for
    /// a click that ends in GetHit.
    /// </summary>
    public void turn() {
        if (yourTurn && currentHP > 0 && gameObject.tag == "Player") {

            if(mySkills != null){ mySkills.SetActive(true); }//show this character's skills
            turnIndicator.SetActive(true);//show indicator on this character
        }
        else {
            enemyAttack();
        }
    }

    /// <summary>
    /// Clears the turn flag of whichever hero holds it and hides that hero's skill panel, but the
    /// indicator it hides is the one on the sheet this is called on.
    /// </summary>
    public void turnOver() {
        if(P1.GetComponent<characterSheet>().yourTurn){
            turnIndicator.SetActive(false);
            if(P1Skills != null){ P1Skills.SetActive(false); }
            P1.GetComponent<characterSheet>().yourTurn = false;
        }
        if(P2.GetComponent<characterSheet>().yourTurn){
            turnIndicator.SetActive(false);
            if(P2Skills != null){ P2Skills.SetActive(false); }
            P2.GetComponent<characterSheet>().yourTurn = false;
        }
        if(P3.GetComponent<characterSheet>().yourTurn){
            turnIndicator.SetActive(false);
            if(P3Skills != null){ P3Skills.SetActive(false); }
            P3.GetComponent<characterSheet>().yourTurn = false;
        }
    }

    /// <summary>
    /// Restores every sheet's gain to this sheet's move value, restarting the initiative race.
    /// </summary>
    public void resumeInitiativeSpeed(){
        P1.GetComponent<characterSheet>().initiativeGain = move; P2.GetComponent<characterSheet>().initiativeGain = move; P3.GetComponent<characterSheet>().initiativeGain = move; 
        E1.GetComponent<characterSheet>().initiativeGain = move; E2.GetComponent<characterSheet>().initiativeGain = move; E3.GetComponent<characterSheet>().initiativeGain = move; 
        E4.GetComponent<characterSheet>().initiativeGain = move; E5.GetComponent<characterSheet>().initiativeGain = move;
    }

    /// <summary>
    /// Called on the clicked target; the hit amount comes from the canvas's ButtonCommunicator, so
    /// that value must be set before the click.
    /// </summary>
    public void GetHit() {
        deactivatePlayerSkills();
        if(P1Skills != null){ P1Skills.SetActive(false); }
        if(P2Skills != null){ P2Skills.SetActive(false); }
        if(P3Skills != null){ P3Skills.SetActive(false); }
        
        // A hero whose flag is set trades places with the target, e.g. P1 in slot1 and a target in
        // slot2 end with P1 in slot2 and the target in slot1.
        if(P1.GetComponent<characterSheet>().moveClickedCs){ Vector2 P1temppos = P1.transform.position; Vector2 tempselfpos = transform.position; P1.transform.position = tempselfpos; transform.position = P1temppos; P1.GetComponent<characterSheet>().moveClickedCs = false; }
        if(P2.GetComponent<characterSheet>().moveClickedCs){ Vector2 P2temppos = P2.transform.position; Vector2 tempselfpos = transform.position; P2.transform.position = tempselfpos; transform.position = P2temppos; P2.GetComponent<characterSheet>().moveClickedCs = false; }
        if(P3.GetComponent<characterSheet>().moveClickedCs){ Vector2 P3temppos = P3.transform.position; Vector2 tempselfpos = transform.position; P3.transform.position = tempselfpos; transform.position = P3temppos; P3.GetComponent<characterSheet>().moveClickedCs = false; }
        
        // The sound follows the sign of the value: 0 plays a block sound, positive a hit, negative
        // a heal.
        if (canvas.GetComponent<ButtonCommunicator>().damage == 0){
            FindObjectOfType<AudioManager>().Play("ShieldBash");
        }
        if (canvas.GetComponent<ButtonCommunicator>().damage > 0){
            FindObjectOfType<AudioManager>().Play("MeleeHit1");
        }
        if (canvas.GetComponent<ButtonCommunicator>().damage < 0){
            FindObjectOfType<AudioManager>().Play("Heal");
        }

        // Subtracting a negative value heals; the cap at MaxHP is applied in the next Update.
        currentHP = currentHP - canvas.GetComponent<ButtonCommunicator>().damage;
        // Initiative resumes before the checks below, so a victory or game over stops it for good.
        resumeInitiativeSpeed();
        // The all-down checks run only when this hit brought the target to 0 or below.
        if(currentHP <= 0){
            if(P1.GetComponent<characterSheet>().currentHP <= 0 && P2.GetComponent<characterSheet>().currentHP <= 0 && P3.GetComponent<characterSheet>().currentHP <= 0){
                FindObjectOfType<AudioManager>().Play("GameOver");
                FindObjectOfType<AudioManager>().Stop("Theme");
                stopInitiativeForAll(); 
            }if(E1.GetComponent<characterSheet>().currentHP <= 0 && E2.GetComponent<characterSheet>().currentHP <= 0 && E3.GetComponent<characterSheet>().currentHP <= 0 
                && E4.GetComponent<characterSheet>().currentHP <= 0 && E5.GetComponent<characterSheet>().currentHP <= 0){

                FindObjectOfType<AudioManager>().Play("Victory");
                FindObjectOfType<AudioManager>().Stop("Theme");
                stopInitiativeForAll();
                // Saves hero HP so the next fight's Start restores it.
                StatCarrier.SP1HP = P1.GetComponent<characterSheet>().currentHP;
                StatCarrier.SP2HP = P2.GetComponent<characterSheet>().currentHP;
                StatCarrier.SP3HP = P3.GetComponent<characterSheet>().currentHP;

                // The combat scene is unloaded only when the dungeon scene is loaded alongside it.
                if(SceneManager.GetSceneByName("2DDungeonNavigation").isLoaded){ 
                    SceneManager.UnloadSceneAsync("turnBasedCombatScene");
                    }
                // Restarts movement for the navigation agent on the object named "Player" and
                // shows the dungeon's event canvas.
                GameObject.Find("Player").GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped = false;
                    //load dungeonevent canvas
                    DungeonEvent.dungeonCanvas.SetActive(true);
            }
            // Runs for any death, after the victory and game-over checks.
            replaceDead();
            FindObjectOfType<AudioManager>().Play("CharacterDeath");
        }

        // All targets become unclickable and every indicator is hidden, so nothing more can be
        // picked after the hit.
        P1.GetComponent<Button>().interactable = false; P2.GetComponent<Button>().interactable = false; P3.GetComponent<Button>().interactable = false;
        E1.GetComponent<Button>().interactable = false; E2.GetComponent<Button>().interactable = false; E3.GetComponent<Button>().interactable = false; E4.GetComponent<Button>().interactable = false; E5.GetComponent<Button>().interactable = false;
        P1.GetComponent<characterSheet>().turnIndicator.SetActive(false); P2.GetComponent<characterSheet>().turnIndicator.SetActive(false); P3.GetComponent<characterSheet>().turnIndicator.SetActive(false);
        E1.GetComponent<characterSheet>().turnIndicator.SetActive(false); E2.GetComponent<characterSheet>().turnIndicator.SetActive(false); E3.GetComponent<characterSheet>().turnIndicator.SetActive(false); 
        E4.GetComponent<characterSheet>().turnIndicator.SetActive(false); E5.GetComponent<characterSheet>().turnIndicator.SetActive(false);

        // Clears the acting hero's turn flag and skill panel, ending the turn begun in
        // characterTurn.
        turnOver();
    }

    /// <summary>
    /// Enemy action after a pause: deals a flat 15 damage to whichever hero stands in slot3, the
    /// hero rank nearest the enemies, then resumes initiative, or stops it for good once every hero
    /// is down.
    /// </summary>
    IEnumerator Wait(float seconds) {
        Debug.LogWarning("meep - 1 for " + seconds);
        Debug.LogWarning(Time.timeScale);
        yield return new WaitForSeconds(seconds);
        Debug.LogWarning("meep - 2");

        // Slot positions are read from P1's sheet; every sheet cached the same slots in Start.
        Vector2 P1Pos = P1.transform.position; Vector2 P2Pos = P2.transform.position; Vector2 P3Pos = P3.transform.position;
        if(P1Pos == P1.GetComponent<characterSheet>().slot3pos){ P1.GetComponent<characterSheet>().currentHP = P1.GetComponent<characterSheet>().currentHP - 15; }
        if(P2Pos == P1.GetComponent<characterSheet>().slot3pos){ P2.GetComponent<characterSheet>().currentHP = P2.GetComponent<characterSheet>().currentHP - 15; }
        if(P3Pos == P1.GetComponent<characterSheet>().slot3pos){ P3.GetComponent<characterSheet>().currentHP = P3.GetComponent<characterSheet>().currentHP - 15; }
        // The hit sound plays even when no hero stands in slot3 and nobody takes damage.
        FindObjectOfType<AudioManager>().Play("MeleeHit1");
        resumeInitiativeSpeed();
        if(P1.GetComponent<characterSheet>().currentHP <= 0 && P2.GetComponent<characterSheet>().currentHP <= 0 && P3.GetComponent<characterSheet>().currentHP <= 0){
            FindObjectOfType<AudioManager>().Play("GameOver");
            FindObjectOfType<AudioManager>().Stop("Theme");
            stopInitiativeForAll();
        }
        // Hides the indicator that enemyAttack showed on this enemy.
        turnIndicator.SetActive(false);
        turnOver();
        
    }

    /// <summary>
    /// Called on the enemy whose turn began; all counters stay frozen during the 1.5 second wait,
    /// so the attack lands before any new turn.
    /// </summary>
    public void enemyAttack() {
        turnIndicator.SetActive(true);
        
        StartCoroutine(Wait(1.5f));
        
    }

    /// <summary>
    /// Hides all three hero skill panels regardless of whose turn it is.
    /// </summary>
    private void deactivatePlayerSkills(){
        if(P1Skills != null){ P1Skills.SetActive(false); }
        if(P2Skills != null){ P2Skills.SetActive(false); }
        if(P3Skills != null){ P3Skills.SetActive(false); }
    }

    /// <summary>
    /// Only logs a message; the shifting of survivors after a death is done in Update.
    /// </summary>
    public void replaceDead(){
        Debug.Log("replacefunction");

    }

}
