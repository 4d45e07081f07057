/*
 * Snail-shaped enemy with three states: walking at its set speed, withdrawn and still, and sliding
 * at ten times that speed. Each Die() call moves it one step along a cycle: walking becomes
 * withdrawn, a withdrawn snail is kicked into a slide, and a sliding snail stops and becomes
 * withdrawn again. A coroutine returns a withdrawn snail to walking after about five seconds
 * unless it is kicked first. While sliding it knocks out frogs, snails and "saudo"-tagged enemies
 * it touches, and it is knocked out itself by "blockkillenamy" or, while withdrawn, by "chong". It
 * moves only while Uimanager.isplay is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SnailEnamy : MonoBehaviour {
    public GameObject killenamyefct;

    public enum StyleSnail {
        moving,
        idie,
        muvingspeed

    }
    public StyleSnail styleSnail;
    public float speed;
    public bool ismuving;
    public Animator amin;
    private float chekstay;
    private float scale;
    private bool isalive;
    private bool check;
    private IEnumerator delay;
    public Transform taget;
    public bool call;
    // Use this for initialization
    void Start() {
        call = true;
        styleSnail = StyleSnail.moving;
        chekstay = 0;
        isalive = true;
        ismuving = true;
        Uimanager.instance.enmylength++;
    }

    /// <summary>
    /// Maps walking, withdrawn and sliding to 0, 1 and 2. The 100 fallback is reached only if a
    /// value outside the three enum members is cast in.
    /// </summary>
    public int CheckStyle() {
        if (styleSnail == StyleSnail.moving) {
            return 0;
        }
        if (styleSnail == StyleSnail.idie) {
            return 1;
        }
        if (styleSnail == StyleSnail.muvingspeed) {
            return 2;
        }
        return 100;
    }
    private void FixedUpdate() {
        if (Uimanager.isplay) {
            switch (styleSnail) {
                case StyleSnail.moving:
                    Moving(speed);
                    break;
                case StyleSnail.idie:
                    break;
                case StyleSnail.muvingspeed:
                    Moving(speed * 10);
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Casts a line from the snail to taget, hitting only the "title" layer. When nothing on that
    /// layer lies between them, the sprite is mirrored on x. The check is skipped while sliding or
    /// after death.
    /// </summary>
    void Moving(float speedd) {
        transform.Translate(speedd * Time.deltaTime, 0, 0);
        if (styleSnail != StyleSnail.muvingspeed && isalive) {
            check = Physics2D.Linecast(transform.position, taget.position, 1 << LayerMask.NameToLayer("title"));
            if (!check) {
                transform.localScale = new Vector3(transform.localScale.x * -1, 1, 1);
            }
        }
    }
    public void Die() {
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        switch (styleSnail) {
            case StyleSnail.moving:
                styleSnail = SnailEnamy.StyleSnail.idie;
                amin.SetBool("issnail", true);
                // The coroutine is kept in delay so that a kick in the withdrawn case can stop the
                // pending return to walking.
                StartCoroutine(delay = DelayShowSnail());
                break;
            case StyleSnail.idie:
                // The slide faces away from the player. With the player to the left, x scale is
                // set to 1; otherwise it is set to -1.
                if (PlayerMoving.instance.gameObject.transform.position.x < transform.position.x) {
                    transform.localScale = new Vector3(1, 1, 1);
                }
                else {
                    transform.localScale = new Vector3(-1, 1, 1);

                }
                styleSnail = SnailEnamy.StyleSnail.muvingspeed;
                StopCoroutine(delay);
                break;
            case StyleSnail.muvingspeed:
                styleSnail = SnailEnamy.StyleSnail.idie;
                amin.SetBool("issnail", true);
                StartCoroutine(delay = DelayShowSnail());
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Checks 50 times at 0.1 s intervals, about 5 s in all, and leaves early if the snail was
    /// kicked into a slide. Only a snail still withdrawn at the end goes back to walking.
    /// </summary>
    IEnumerator DelayShowSnail() {
        for (int i = 0; i < 50; i++) {
            yield return new WaitForSeconds(0.1f);
            if (styleSnail == StyleSnail.muvingspeed) {
                break;
            }
        }
        if (styleSnail == StyleSnail.idie) {
            styleSnail = StyleSnail.moving;
            amin.SetBool("issnail", false);
        }
    }
    /// <summary>
    /// Disabling this script stops FixedUpdate, so the launched body falls freely under gravity
    /// scale 2. The score update passes 100 and 0.
    /// </summary>
    void Diee() {
        gameObject.GetComponent<SnailEnamy>().enabled = false;
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        gameObject.GetComponent<CircleCollider2D>().enabled = false;
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 2;
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 6);
        Uimanager.instance.UpDateData(100, 0);
    }

    private void OnTriggerEnter2D(Collider2D other) {
        // The component converts implicitly to bool, giving true when the other object has a
        // Rigidbody2D.
        bool hasbody = other.gameObject.GetComponent<Rigidbody2D>();
        if (other.gameObject.tag == "blockkillenamy") {
            Diee();
        }
        if (other.gameObject.tag == "chong") {
            if (styleSnail==StyleSnail.idie) {
                Diee();
            }
        }
        if (other.gameObject.tag == "cactus") {
            if (styleSnail == StyleSnail.muvingspeed) {
                Destroy(other.gameObject);
            }
        }
        // Any tag outside these five turns the snail around, including a cactus it has just
        // destroyed. A knockout returns early, so a snail that knocks out an enemy does not turn.
        if (other.gameObject.tag != "Player" && other.gameObject.tag != "mushroom" && other.gameObject.tag != "jellyfish" && other.gameObject.tag != "checkmv" && other.gameObject.tag != "sowanimation") {
            if (other.gameObject.tag == "frog" || other.gameObject.tag == "snail" || other.gameObject.tag == "saudo") {
                if (styleSnail == StyleSnail.muvingspeed && hasbody) {
                    Destroy(Instantiate(killenamyefct, other.transform.position, Quaternion.identity), 2);
                    Uimanager.instance.nowenmylength++;
                    if (other.gameObject.tag == "saudo") {
                        other.gameObject.GetComponent<BugsEnamy>().enabled = false;                       
                    }
                    if (other.gameObject.tag == "frog") {
                        other.gameObject.GetComponent<FlogEnamy>().enabled = false;
                    }
                    if (other.gameObject.tag == "snail") {
                        other.gameObject.GetComponent<SnailEnamy>().enabled = false;
                    }
                    other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    other.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                    other.gameObject.GetComponent<Rigidbody2D>().gravityScale = 2;
                    other.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(6, 6);
                    ItemManager.Instance.ShowStarMove(other.gameObject.transform.position, 100, 0);
                    return;
                }

            }
            transform.localScale = new Vector3(transform.localScale.x * -1, 1, 1);
        }
    }
    /// <summary>
    /// Clears call for 0.1 s, then sets it back to true.
    /// </summary>
    public void Again() {
        StartCoroutine(CallAgain());
    }
    public IEnumerator CallAgain() {
        call = false;
        yield return new WaitForSeconds(.1f);
        call = true;
    }
}
