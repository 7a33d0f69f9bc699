/*
 * Keeps a 2D polygon collider in step with one Spine slot's region attachment. updateFixture is
 * called each frame with dt and acts at most once every 0.05 time units. It creates the collider
 * through unit.createFixture and reshapes it by mapping the region's four corners from skeleton
 * space into the unit's local space. It deletes the collider as soon as the slot has no region
 * attachment. The vertex buffers are taken from the DataUtils pools in the constructor and
 * returned in stop, so stop must be the last call.
 */
using UnityEngine;
using System;
using Spine.Unity;
using Spine;



public class SkeletonPartFixture
{

    PolygonCollider2D collider;
    public bool colliderExist;


    public Slot slot;
    public UnitNode unitNode;
    public SkeletonAnimation sa;
    public BodyUnit unit;

    public string name;
    public string bodyUserData;
    public string forceBodyUserData;

    public bool continuous;


    public float centerY { get; private set; }
    public float centerX { get; private set; }


    public SkeletonPartFixture()
    {
        collider = null;
        colliderExist = false;
        // Starting _currentDelay at _delay makes the first updateFixture act at once, since any dt
        // of zero or more reaches the threshold.
        _delay = 0.05f;
        _currentDelay = _delay;
        _verts = SingletonData<DataUtils>.Instance.popSkeletonVerts();
        _vectors = SingletonData<DataUtils>.Instance.popSkeletonVertors();
    }


    float _currentDelay;
    float _delay;


    float[] _verts;
    Vector2[] _vectors;


    public void createFixture(string userData)
    {
        // Creating is a no-op while a collider exists. unit and slot must already be set.
        if (colliderExist)
        {
            return;
        }

        var shape = new PolygonCollider2DShape();
        collider = unit.createFixture(shape, userData);
        colliderExist = true;
        updateFixtureTransform();
    }

    public void updateFixtureTransform()
    {
        setColliderPointsLocal(collider);
    }

    public void updateFixture(float dt)
    {
        // The attachment check runs before the throttle, so the collider is removed on the very
        // frame the image disappears.
        var attachment = slot.Attachment;

        // 没有图片了，删掉collision
        if (!(attachment != null && attachment is Spine.RegionAttachment))
        {
            deleteFixture();
            return;
        }

        _currentDelay += dt;
        if (_currentDelay < _delay)
        {
            return;
        }
        // The timer is reset to 0, not reduced by _delay, so leftover time is dropped: after a dt
        // of 0.07 the next update needs another full 0.05.
        _currentDelay = 0;

        string userData = bodyUserData;
        // forceBodyUserData, when set, overrides the user data worked out for the body.
        if (forceBodyUserData != null)
        {
            userData = forceBodyUserData;
        }


        // Continuous fixtures keep their collider and only reshape it. Others are destroyed and
        // rebuilt on every throttled tick, which also picks up a changed userData.
        if (continuous)
        {
            if (colliderExist)
            {
                updateFixtureTransform();
            }

            else
            {
                createFixture(userData);
            }
        }

        else
        {
            deleteFixture();
            createFixture(userData);
        }
    }

    // 删除 fixture
    public void deleteFixture()
    {
        if (!colliderExist)
        {
            return;
        }

        // The collider is destroyed and the state reset even when no unit is attached.
        if (unit != null)
        {
            unit.deleteFixture(collider);
        }
        UnityEngine.Object.DestroyImmediate(collider);
        collider = null;
        colliderExist = false;
    }



    // static 
    public static string getBodyUserData(string baseName, string checkName)
    {
        // Names equal to baseName or "images/"+baseName give Lowercase.Body. The same names with a
        // "Useless" suffix give Lowercase.Other. Anything else gives null. With baseName "arm",
        // "images/armUseless" gives Other and "armX" gives null.
        if (!checkName.Contains(baseName))
        {
            return null;
        }

        if (checkName.equals(baseName))
        {
            return Lowercase.Body;
        }
        var bodyName = "images/" + baseName;
        if (checkName.equals(bodyName))
        {
            return Lowercase.Body;
        }

        var otherName = "images/" + baseName + "Useless";
        if (checkName.equals(otherName))
        {
            return Lowercase.Other;
        }

        var otherName1 = baseName + "Useless";
        if (checkName.equals(otherName1))
        {
            return Lowercase.Other;
        }
        return null;
    }


    private string getBodyUserData()
    {
        return getBodyUserData(name, slot.Attachment.Name);
    }



    private void setColliderPointsLocal(PolygonCollider2D collider)
    {
        // A region attachment has four corners. ComputeWorldVertices writes them as eight floats,
        // x then y (stride 2), into the pooled verts buffer.
        int num = 4;
        Vector2[] vectors = _vectors;
        float[] verts = _verts;
        float x = 0;
        float y = 0;

        var skeletonAnimation = sa;
        var node = unit;

        var region = ((Spine.RegionAttachment)slot.Attachment);
        region.ComputeWorldVertices(slot.Bone, verts, 0, 2);

        for (int i = 0; i < num; i++)
        {
            // Each corner goes from the skeleton's space to world space through sa's transform,
            // then into the unit's local space, since the collider's path is local to the unit.
            Vector3 tmp = skeletonAnimation.transform.TransformPoint(verts[i * 2], verts[i * 2 + 1], 0);
            tmp = node.gameObject.transform.InverseTransformPoint(tmp);

            vectors[i] = new Vector2(tmp.x, tmp.y);

            x += tmp.x;
            y += tmp.y;
        }

        // Path 0 is replaced with the four points. The center is their mean: corners (0,0), (2,0),
        // (2,2) and (0,2) give (1,1).
        collider.SetPath(0, vectors);
        centerX = x / num;
        centerY = y / num;
    }


    public void stop()
    {
        deleteFixture();
        unit = null;
        unitNode = null;
        sa = null;
        slot = null;
        // Both buffers go back to their pools and the references are dropped, so this object
        // cannot be reused after stop.
        SingletonData<DataUtils>.Instance.pushSkeletonVerts(_verts, true);
        _verts = null;
        SingletonData<DataUtils>.Instance.pushSkeletonVertors(_vectors, true);
        _vectors = null;
    }

}
