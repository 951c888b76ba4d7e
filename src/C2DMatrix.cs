/*
 * A 3x3 affine transform for 2D points in row-vector form: a point (x, y, 1) sits on the left of
 * the matrix, so translation lives in the third row (_31, _32). Translate, Scale and Rotate each
 * build their operation in the scratch matrix matTemp1 and post-multiply it into m_matrix. Calls
 * therefore compose in call order, each one applied after those made before it. TransformVector2Ds
 * applies the accumulated m_matrix to a list of points in place. The scratch matrices belong to
 * the instance and are reused on every call instead of being allocated.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class C2DMatrix
{
    /// <summary>
    /// Plain storage for nine elements; a new one is all zeros, not identity.
    /// </summary>
    public class Matrix
    {
        public float _11;
        public float _12;
        public float _13;
        public float _21; 
        public float _22;
        public float _23;
        public float _31;
        public float _32;
        public float _33;

        public Matrix()
        {
            Reset();
        }

        /// <summary>
        /// Returning this lets callers reset a scratch matrix and take its reference in one
        /// expression.
        /// </summary>
        public Matrix Reset()
        {
            _11 = 0; _12 = 0; _13 = 0;
            _21 = 0; _22 = 0; _23 = 0;
            _31 = 0; _32 = 0; _33 = 0;
            

            return this;
        }

        public void CopyMatrix(Matrix other)
        {
            this._11 = other._11;
            this._12 = other._12;
            this._13 = other._13;
            this._21 = other._21;
            this._22 = other._22;
            this._23 = other._23;
            this._31 = other._31;
            this._32 = other._32;
            this._33 = other._33;
        }
    }
    

    #region Member variables/Property
    /// <summary>
    /// m_matrix is the accumulated transform, matTemp1 holds the operation being applied, and
    /// matTemp receives the product before it is copied back.
    /// </summary>
    Matrix m_matrix;
    Matrix matTemp1;
    Matrix matTemp;

    /// <summary>
    /// These setters write single elements of the accumulated matrix directly, without
    /// multiplication, so a whole matrix can be assembled by hand.
    /// </summary>
    public void _11(float val) { m_matrix._11 = val; }
    public void _12(float val) { m_matrix._12 = val; }
    public void _13(float val) { m_matrix._13 = val; }
    public void _21(float val) { m_matrix._21 = val; }
    public void _22(float val) { m_matrix._22 = val; }
    public void _23(float val) { m_matrix._23 = val; }
    public void _31(float val) { m_matrix._31 = val; }
    public void _32(float val) { m_matrix._32 = val; }
    public void _33(float val) { m_matrix._33 = val; }
    #endregion

    #region Member functions
    //constructor creates identity matrix
    public C2DMatrix()
    {
        matTemp1 = new Matrix();
        matTemp = new Matrix();
        m_matrix = new Matrix();

        Identity();
    }
    

    //multiplies m_Matrix with the matrix
    void MatrixMultiply(ref Matrix mIn)
    {

        // Computes m_matrix = m_matrix * mIn into matTemp instead of in place, because every entry
        // reads the original rows of m_matrix; writing into m_matrix early would corrupt the
        // entries computed later.
        matTemp.Reset();
        //first row
        matTemp._11 = (m_matrix._11 * mIn._11) + (m_matrix._12 * mIn._21) + (m_matrix._13 * mIn._31);
        matTemp._12 = (m_matrix._11 * mIn._12) + (m_matrix._12 * mIn._22) + (m_matrix._13 * mIn._32);
        matTemp._13 = (m_matrix._11 * mIn._13) + (m_matrix._12 * mIn._23) + (m_matrix._13 * mIn._33);

        //second
        matTemp._21 = (m_matrix._21 * mIn._11) + (m_matrix._22 * mIn._21) + (m_matrix._23 * mIn._31);
        matTemp._22 = (m_matrix._21 * mIn._12) + (m_matrix._22 * mIn._22) + (m_matrix._23 * mIn._32);
        matTemp._23 = (m_matrix._21 * mIn._13) + (m_matrix._22 * mIn._23) + (m_matrix._23 * mIn._33);

        //third
        matTemp._31 = (m_matrix._31 * mIn._11) + (m_matrix._32 * mIn._21) + (m_matrix._33 * mIn._31);
        matTemp._32 = (m_matrix._31 * mIn._12) + (m_matrix._32 * mIn._22) + (m_matrix._33 * mIn._32);
        matTemp._33 = (m_matrix._31 * mIn._13) + (m_matrix._32 * mIn._23) + (m_matrix._33 * mIn._33);

        m_matrix.CopyMatrix(matTemp);
    }

    //create an identity matrix
    public void Reset()
    {
        // All three matrices are zeroed, but only m_matrix is then set to identity.
        matTemp1.Reset();
        matTemp.Reset();
        m_matrix.Reset();
        Identity();
    }

    public void Identity()
    {
        m_matrix._11 = 1; m_matrix._12 = 0; m_matrix._13 = 0;
        m_matrix._21 = 0; m_matrix._22 = 1; m_matrix._23 = 0;
        m_matrix._31 = 0; m_matrix._32 = 0; m_matrix._33 = 1;
    }

    //create a transformation matrix
    public void Translate(float x, float y)
    {
        Matrix mat = matTemp1.Reset();

        mat._11 = 1; mat._12 = 0; mat._13 = 0;
        mat._21 = 0; mat._22 = 1; mat._23 = 0;
        // The offset goes in the bottom row because points are row vectors. After identity,
        // Translate(2,3) maps (1,1) to (3,4).
        mat._31 = x; mat._32 = y; mat._33 = 1;

        //and multiply
        MatrixMultiply(ref mat);
    }

    //create a scale matrix
    public void Scale(float xScale, float yScale)
    {
        Matrix mat = matTemp1.Reset();

        mat._11 = xScale; mat._12 = 0; mat._13 = 0;
        mat._21 = 0; mat._22 = yScale; mat._23 = 0;
        mat._31 = 0; mat._32 = 0; mat._33 = 1;

        //and multiply
        MatrixMultiply(ref mat);
    }

    //create a rotation matrix

    //rot 弧度
    public void Rotate(float rot)
    {
        Matrix mat = matTemp1.Reset();

        float sin = Mathf.Sin(rot);
        float cos = Mathf.Cos(rot);

        // With row vectors, (1,0) becomes (cos, sin), a counterclockwise turn by rot radians; rot
        // = π/2 maps (1,0) to (0,1).
        mat._11 = cos; mat._12 = sin; mat._13 = 0;
        mat._21 = -sin; mat._22 = cos; mat._23 = 0;
        mat._31 = 0; mat._32 = 0; mat._33 = 1;

        //and multiply 
        MatrixMultiply(ref mat);
    }

    public void Rotate(Vector2 fwd, Vector2 side)
    {
        Matrix mat = matTemp1.Reset();

        // The rows are the new basis: (1,0) maps to fwd and (0,1) maps to side.
        mat._11 = fwd.x; mat._12 = fwd.y; mat._13 = 0;
        mat._21 = side.x; mat._22 = side.y; mat._23 = 0;
        mat._31 = 0; mat._32 = 0; mat._33 = 1;

        //and multiply
        MatrixMultiply(ref mat);
    }

    public void TransformVector2Ds(ref List<Vector2> points)
    {
        for (int i = 0; i < points.Count; i++)
        {
            // Each point is a row vector times the matrix with an implied w of 1. The result is
            // stored back by index because the list indexer hands out a copy of the Vector2
            // struct.
            float tx = m_matrix._11 * points[i].x + m_matrix._21 * points[i].y + m_matrix._31;
            float ty = m_matrix._12 * points[i].x + m_matrix._22 * points[i].y + m_matrix._32;
            points[i] = new Vector2(tx, ty);
        }
    }
    #endregion
}
