/*
 * Lays out a fixed formation of child objects around this object and retires the whole group once
 * every child in it has gone inactive. One of five flags picks the formation, which sets how many
 * leading children are used (3, 10, 8, 7 or 11) and where each one goes. Start and OnEnable both
 * switch those children on and place them at fixed offsets from this object's current position, so
 * each activation rebuilds the formation. Update then watches the same children and switches this
 * object off when none of them is active. Turning children off and re-enabling the group is left
 * to other code.
 */
using UnityEngine;

public class BulletInternalAct : MonoBehaviour
{

    /// <summary>
    /// Formation selectors, public so they can be set per object in the Inspector. Start, Update
    /// and OnEnable test them in the order 1 to 5 and act only on the first true one, so a second
    /// true flag is ignored. With none true, the script neither lays out nor retires anything.
    /// </summary>
    public bool IsBullet1;
    public bool IsBullet2;
    public bool IsBullet3;
    public bool IsBullet4;
    public bool IsBullet5;
    // Start is called before the first frame update
    void Start()
    {
        // Lays out the formation when the object first starts. Unity calls OnEnable before Start
        // on the first activation, so the OnEnable body has already placed the same children. If
        // the parent has not moved in between, the result here is identical.
        if (IsBullet1)
        {
            // Children are switched on before being placed because a reused group may hold
            // children left inactive from its previous use. If all of them stayed inactive, Update
            // would switch the group off again on its next frame.
            this.gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
            this.gameObject.transform.GetChild(1).transform.gameObject.SetActive(true);
            this.gameObject.transform.GetChild(2).transform.gameObject.SetActive(true);
            // Offsets are added to the parent's world position along the world axes, so they
            // ignore the parent's rotation and scale, and the Vector2 sets each child's z to 0.
            // Example: a parent at (2, -3) puts child 0 at (2, -2.3), child 1 at (2.4, -3) and
            // child 2 at (1.6, -3), a triangle pointing up.
            this.gameObject.transform.GetChild(0).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y+ 0.7f);
            this.gameObject.transform.GetChild(1).transform.position = new Vector2(this.gameObject.transform.position.x + 0.4f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(2).transform.position = new Vector2(this.gameObject.transform.position.x - 0.4f, this.gameObject.transform.position.y);
        }
        else if (IsBullet2)
        {
            // Only children 0 to 9 are switched on. The object needs at least ten children, or
            // GetChild throws for the missing index, and any children past index 9 keep whatever
            // state they had.
            for (int i = 0; i < 10; i++) this.gameObject.transform.GetChild(i).transform.gameObject.SetActive(true);
            // The ten children form two rows of five. Children 0 to 4 sit near the parent's height
            // at x offsets +0.7, -0.7, -0.351, +0.366 and 0, and children 5 to 9 sit about 0.69
            // higher at 0, +0.366, -0.351, -0.7 and +0.7. Example: with the parent at (0, 0),
            // child 3 lands at (0.366, 0.009) and child 6 at (0.366, 0.693).
            this.gameObject.transform.GetChild(0).transform.position = new Vector2(this.gameObject.transform.position.x + 0.7f, this.gameObject.transform.position.y+ 0.005f);
            this.gameObject.transform.GetChild(1).transform.position = new Vector2(this.gameObject.transform.position.x - 0.7f, this.gameObject.transform.position.y + 0.0025f);
            this.gameObject.transform.GetChild(2).transform.position = new Vector2(this.gameObject.transform.position.x - 0.351f, this.gameObject.transform.position.y + 0.007f);
            this.gameObject.transform.GetChild(3).transform.position = new Vector2(this.gameObject.transform.position.x + 0.366f, this.gameObject.transform.position.y + 0.009f);
            this.gameObject.transform.GetChild(4).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(5).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y +0.684f);
            this.gameObject.transform.GetChild(6).transform.position = new Vector2(this.gameObject.transform.position.x + 0.366f, this.gameObject.transform.position.y + 0.693f);
            this.gameObject.transform.GetChild(7).transform.position = new Vector2(this.gameObject.transform.position.x - 0.351f, this.gameObject.transform.position.y + 0.691f);
            this.gameObject.transform.GetChild(8).transform.position = new Vector2(this.gameObject.transform.position.x - 0.7f, this.gameObject.transform.position.y + 0.6865f);
            this.gameObject.transform.GetChild(9).transform.position = new Vector2(this.gameObject.transform.position.x + 0.7f, this.gameObject.transform.position.y + 0.689f);
        }
        else if (IsBullet3)
        {
            // Eight children are used here, so the object needs at least eight, and children 8 and
            // beyond are left as they are.
            for (int i = 0; i < 8; i++) this.gameObject.transform.GetChild(i).transform.gameObject.SetActive(true);
            // Children 0 to 4 repeat the lower row of the ten-child formation exactly.
            this.gameObject.transform.GetChild(0).transform.position = new Vector2(this.gameObject.transform.position.x + 0.7f, this.gameObject.transform.position.y+ 0.005f);
            this.gameObject.transform.GetChild(1).transform.position = new Vector2(this.gameObject.transform.position.x - 0.7f, this.gameObject.transform.position.y + 0.0025f);
            this.gameObject.transform.GetChild(2).transform.position = new Vector2(this.gameObject.transform.position.x - 0.351f, this.gameObject.transform.position.y + 0.007f);
            this.gameObject.transform.GetChild(3).transform.position = new Vector2(this.gameObject.transform.position.x + 0.366f, this.gameObject.transform.position.y + 0.009f);
            this.gameObject.transform.GetChild(4).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y);
            // Unlike the ten-child layout, child 5 goes to x 0 at 1.18 above the parent. That puts
            // it above children 6 and 7 at about 0.69, giving a stack of five, two and one that
            // narrows upward.
            this.gameObject.transform.GetChild(5).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 1.18f);
            this.gameObject.transform.GetChild(6).transform.position = new Vector2(this.gameObject.transform.position.x + 0.366f, this.gameObject.transform.position.y + 0.693f);
            this.gameObject.transform.GetChild(7).transform.position = new Vector2(this.gameObject.transform.position.x - 0.351f, this.gameObject.transform.position.y + 0.691f);
        }
        else if (IsBullet4)
        {
            // Seven children are used, so the object needs at least seven.
            for (int i = 0; i < 7; i++) this.gameObject.transform.GetChild(i).transform.gameObject.SetActive(true);
            // Children 0, 1, 2, 3, 5 and 6 form one row at the parent's height with x offsets
            // -0.7, +0.7, -0.42, +0.42, +0.14 and -0.14, with child 0 sitting 0.013 lower. Child 4
            // alone sits at x 0, 0.55 above. Example: a parent at (1, 0) gives child 2 at (0.58,
            // 0) and child 4 at (1, 0.55).
            this.gameObject.transform.GetChild(0).transform.position = new Vector2(this.gameObject.transform.position.x - 0.7f, this.gameObject.transform.position.y - 0.013f);
            this.gameObject.transform.GetChild(1).transform.position = new Vector2(this.gameObject.transform.position.x + 0.7f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(2).transform.position = new Vector2(this.gameObject.transform.position.x - 0.42f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(3).transform.position = new Vector2(this.gameObject.transform.position.x + 0.42f, this.gameObject.transform.position.y );
            this.gameObject.transform.GetChild(4).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.55f);
            this.gameObject.transform.GetChild(5).transform.position = new Vector2(this.gameObject.transform.position.x + 0.14f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(6).transform.position = new Vector2(this.gameObject.transform.position.x - 0.14f, this.gameObject.transform.position.y);
        }
        else if (IsBullet5)
        {
            // Eleven children are used, so the object needs at least eleven. Children 0 to 6 get
            // exactly the seven-child layout.
            for (int i = 0; i < 11; i++) this.gameObject.transform.GetChild(i).transform.gameObject.SetActive(true);
            this.gameObject.transform.GetChild(0).transform.position = new Vector2(this.gameObject.transform.position.x - 0.7f, this.gameObject.transform.position.y - 0.013f);
            this.gameObject.transform.GetChild(1).transform.position = new Vector2(this.gameObject.transform.position.x + 0.7f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(2).transform.position = new Vector2(this.gameObject.transform.position.x - 0.42f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(3).transform.position = new Vector2(this.gameObject.transform.position.x + 0.42f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(4).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.55f);
            this.gameObject.transform.GetChild(5).transform.position = new Vector2(this.gameObject.transform.position.x + 0.14f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(6).transform.position = new Vector2(this.gameObject.transform.position.x - 0.14f, this.gameObject.transform.position.y);
            // Children 7 to 10 join child 4 on the upper row 0.55 above the parent, at x offsets
            // -0.6, +0.6, -0.297 and +0.297. That makes an upper row of five over a lower row of
            // six.
            this.gameObject.transform.GetChild(7).transform.position = new Vector2(this.gameObject.transform.position.x - 0.6f, this.gameObject.transform.position.y + 0.55f);
            this.gameObject.transform.GetChild(8).transform.position = new Vector2(this.gameObject.transform.position.x + 0.6f, this.gameObject.transform.position.y + 0.55f);
            this.gameObject.transform.GetChild(9).transform.position = new Vector2(this.gameObject.transform.position.x - 0.297f, this.gameObject.transform.position.y + 0.55f);
            this.gameObject.transform.GetChild(10).transform.position = new Vector2(this.gameObject.transform.position.x + 0.297f, this.gameObject.transform.position.y + 0.55f);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Checks each frame whether the group is spent, using the same flag order as Start so the
        // children tested match the layout that was built. Each branch must list every child its
        // layout activates; leaving one out would switch the group off while that child is still
        // active.
        if (IsBullet1)
        {
            // activeInHierarchy is used, but this Update only runs while the parent is active, so
            // here it reflects each child's own state. The group stays on while any one of the
            // three is still active.
            if (!this.gameObject.transform.GetChild(0).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(1).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(2).transform.gameObject.activeInHierarchy)
            {
                // Switching off stops this Update from running. Nothing here turns the group on
                // again; when other code does, OnEnable rebuilds the formation.
                this.gameObject.SetActive(false);
            }
        }
        else if (IsBullet2)
        {
            // All ten children built by the ten-child layout must be inactive before the group is
            // switched off.
            if (!this.gameObject.transform.GetChild(0).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(1).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(2).transform.gameObject.activeInHierarchy
                && !this.gameObject.transform.GetChild(3).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(4).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(5).transform.gameObject.activeInHierarchy
                && !this.gameObject.transform.GetChild(6).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(7).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(8).transform.gameObject.activeInHierarchy
                && !this.gameObject.transform.GetChild(9).transform.gameObject.activeInHierarchy)
            {
                this.gameObject.SetActive(false);
            }
        }
        else if (IsBullet3)
        {
            // Eight children are checked, matching the eight activated in the IsBullet3 layout.
            if (!this.gameObject.transform.GetChild(0).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(1).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(2).transform.gameObject.activeInHierarchy
                && !this.gameObject.transform.GetChild(3).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(4).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(5).transform.gameObject.activeInHierarchy
                && !this.gameObject.transform.GetChild(6).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(7).transform.gameObject.activeInHierarchy)
            {
                this.gameObject.SetActive(false);
            }
        }
        else if (IsBullet4)
        {
            // Seven children are checked, matching the IsBullet4 layout.
            if (!this.gameObject.transform.GetChild(0).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(1).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(2).transform.gameObject.activeInHierarchy
                && !this.gameObject.transform.GetChild(3).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(4).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(5).transform.gameObject.activeInHierarchy
                && !this.gameObject.transform.GetChild(6).transform.gameObject.activeInHierarchy)
            {
                this.gameObject.SetActive(false);
            }
        }
        else if (IsBullet5)
        {
            // All eleven children, indices 0 to 10, must be inactive, matching the IsBullet5
            // layout.
            if (!this.gameObject.transform.GetChild(0).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(1).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(2).transform.gameObject.activeInHierarchy
                && !this.gameObject.transform.GetChild(3).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(4).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(5).transform.gameObject.activeInHierarchy
                && !this.gameObject.transform.GetChild(6).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(7).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(8).transform.gameObject.activeInHierarchy
                && !this.gameObject.transform.GetChild(9).transform.gameObject.activeInHierarchy && !this.gameObject.transform.GetChild(10).transform.gameObject.activeInHierarchy)
            {
                this.gameObject.SetActive(false);
            }
        }


    }
    /// <summary>
    /// Runs every time the object becomes active, including the first time, when Unity calls it
    /// before Start. After Update has switched the group off, re-enabling it switches the children
    /// back on and places them around wherever the parent now is. From then on the children are
    /// child transforms, so moving the parent carries the formation with it unless a child moves on
    /// its own.
    /// </summary>
    void OnEnable()
    {
        // Each branch below copies the matching Start branch value for value. A change to one
        // layout has to be made in both methods, or a re-enabled group will differ from a new one.
        if (IsBullet1)
        {
            this.gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
            this.gameObject.transform.GetChild(1).transform.gameObject.SetActive(true);
            this.gameObject.transform.GetChild(2).transform.gameObject.SetActive(true);
            this.gameObject.transform.GetChild(0).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.7f);
            this.gameObject.transform.GetChild(1).transform.position = new Vector2(this.gameObject.transform.position.x + 0.4f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(2).transform.position = new Vector2(this.gameObject.transform.position.x - 0.4f, this.gameObject.transform.position.y);
        }
        else if (IsBullet2)
        {
            // Same ten-child activation and two-row layout as in Start.
            for (int i = 0; i < 10; i++) this.gameObject.transform.GetChild(i).transform.gameObject.SetActive(true);
            this.gameObject.transform.GetChild(0).transform.position = new Vector2(this.gameObject.transform.position.x + 0.7f, this.gameObject.transform.position.y + 0.005f);
            this.gameObject.transform.GetChild(1).transform.position = new Vector2(this.gameObject.transform.position.x - 0.7f, this.gameObject.transform.position.y + 0.0025f);
            this.gameObject.transform.GetChild(2).transform.position = new Vector2(this.gameObject.transform.position.x - 0.351f, this.gameObject.transform.position.y + 0.007f);
            this.gameObject.transform.GetChild(3).transform.position = new Vector2(this.gameObject.transform.position.x + 0.366f, this.gameObject.transform.position.y + 0.009f);
            this.gameObject.transform.GetChild(4).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(5).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.684f);
            this.gameObject.transform.GetChild(6).transform.position = new Vector2(this.gameObject.transform.position.x + 0.366f, this.gameObject.transform.position.y + 0.693f);
            this.gameObject.transform.GetChild(7).transform.position = new Vector2(this.gameObject.transform.position.x - 0.351f, this.gameObject.transform.position.y + 0.691f);
            this.gameObject.transform.GetChild(8).transform.position = new Vector2(this.gameObject.transform.position.x - 0.7f, this.gameObject.transform.position.y + 0.6865f);
            this.gameObject.transform.GetChild(9).transform.position = new Vector2(this.gameObject.transform.position.x + 0.7f, this.gameObject.transform.position.y + 0.689f);
        }
        else if (IsBullet3)
        {
            // Same eight-child layout as in Start, with child 5 at 1.18 above.
            for (int i = 0; i < 8; i++) this.gameObject.transform.GetChild(i).transform.gameObject.SetActive(true);
            this.gameObject.transform.GetChild(0).transform.position = new Vector2(this.gameObject.transform.position.x + 0.7f, this.gameObject.transform.position.y + 0.005f);
            this.gameObject.transform.GetChild(1).transform.position = new Vector2(this.gameObject.transform.position.x - 0.7f, this.gameObject.transform.position.y + 0.0025f);
            this.gameObject.transform.GetChild(2).transform.position = new Vector2(this.gameObject.transform.position.x - 0.351f, this.gameObject.transform.position.y + 0.007f);
            this.gameObject.transform.GetChild(3).transform.position = new Vector2(this.gameObject.transform.position.x + 0.366f, this.gameObject.transform.position.y + 0.009f);
            this.gameObject.transform.GetChild(4).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(5).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 1.18f);
            this.gameObject.transform.GetChild(6).transform.position = new Vector2(this.gameObject.transform.position.x + 0.366f, this.gameObject.transform.position.y + 0.693f);
            this.gameObject.transform.GetChild(7).transform.position = new Vector2(this.gameObject.transform.position.x - 0.351f, this.gameObject.transform.position.y + 0.691f);
        }
        else if (IsBullet4)
        {
            // Same seven-child layout as in Start.
            for (int i = 0; i < 7; i++) this.gameObject.transform.GetChild(i).transform.gameObject.SetActive(true);
            this.gameObject.transform.GetChild(0).transform.position = new Vector2(this.gameObject.transform.position.x - 0.7f, this.gameObject.transform.position.y - 0.013f);
            this.gameObject.transform.GetChild(1).transform.position = new Vector2(this.gameObject.transform.position.x + 0.7f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(2).transform.position = new Vector2(this.gameObject.transform.position.x - 0.42f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(3).transform.position = new Vector2(this.gameObject.transform.position.x + 0.42f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(4).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.55f);
            this.gameObject.transform.GetChild(5).transform.position = new Vector2(this.gameObject.transform.position.x + 0.14f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(6).transform.position = new Vector2(this.gameObject.transform.position.x - 0.14f, this.gameObject.transform.position.y);
        }
        else if (IsBullet5)
        {
            // Same eleven-child layout as in Start: the seven-child layout plus four children on
            // the upper row.
            for (int i = 0; i < 11; i++) this.gameObject.transform.GetChild(i).transform.gameObject.SetActive(true);
            this.gameObject.transform.GetChild(0).transform.position = new Vector2(this.gameObject.transform.position.x - 0.7f, this.gameObject.transform.position.y - 0.013f);
            this.gameObject.transform.GetChild(1).transform.position = new Vector2(this.gameObject.transform.position.x + 0.7f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(2).transform.position = new Vector2(this.gameObject.transform.position.x - 0.42f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(3).transform.position = new Vector2(this.gameObject.transform.position.x + 0.42f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(4).transform.position = new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.55f);
            this.gameObject.transform.GetChild(5).transform.position = new Vector2(this.gameObject.transform.position.x + 0.14f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(6).transform.position = new Vector2(this.gameObject.transform.position.x - 0.14f, this.gameObject.transform.position.y);
            this.gameObject.transform.GetChild(7).transform.position = new Vector2(this.gameObject.transform.position.x - 0.6f, this.gameObject.transform.position.y + 0.55f);
            this.gameObject.transform.GetChild(8).transform.position = new Vector2(this.gameObject.transform.position.x + 0.6f, this.gameObject.transform.position.y + 0.55f);
            this.gameObject.transform.GetChild(9).transform.position = new Vector2(this.gameObject.transform.position.x - 0.297f, this.gameObject.transform.position.y + 0.55f);
            this.gameObject.transform.GetChild(10).transform.position = new Vector2(this.gameObject.transform.position.x + 0.297f, this.gameObject.transform.position.y + 0.55f);
        }

    }
}
