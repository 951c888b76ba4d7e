using System.Collections.Generic;
using UnityEngine;
public class Transforms
{
    private static C2DMatrix mat;

    //rotate a std::vector2D by an angle theta
    public static void Vec2DRotateAroundOrigin(ref Vector2 v, float ang)
    {
        // One matrix is shared by all calls and reset each time so rotations don't accumulate.
        if (mat == null)
        {
            mat = new C2DMatrix();
        }
        else
        {
            mat.Reset();
        }
        mat.Rotate(ang);

        // C2DMatrix transforms lists only, so the point goes through a one-item list.
        List<Vector2> points = new List<Vector2> { v };
        mat.TransformVector2Ds(ref points);
        v = points[0];
    }

    
    //transforms a point from world space into the agent's local
    //space
    public static Vector2 PointToLocalSpace(Vector2 point,
                                           Vector2 agentHeading,
                                           Vector2 agentSide,
                                           Vector2 agentPosition)
    {
        Vector2 TransPoint = point;

        //create a transformation matrix
        C2DMatrix matTransform = new C2DMatrix();
        // Folds "subtract position, then project onto heading and side" into one matrix. The
        // constructor already set identity, so _13, _23 and _33 stay 0, 0, 1. Example: agent at
        // (2,0) with heading (1,0) and side (0,1) maps (5,3) to (3,3).
        float Tx = -Vector2.Dot(agentPosition, agentHeading);
        float Ty = -Vector2.Dot(agentPosition, agentSide);

        //create the transformation matrix
        matTransform._11(agentHeading.x);
        matTransform._12(agentSide.x);
        matTransform._21(agentHeading.y);
        matTransform._22(agentSide.y);
        matTransform._31(Tx);
        matTransform._32(Ty);

        //now transform the vertices
        List<Vector2> points = new List<Vector2> { TransPoint };
        matTransform.TransformVector2Ds(ref points);
        TransPoint = points[0];

        return TransPoint;
    }
}
