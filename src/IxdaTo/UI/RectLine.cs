/*
 * Draws a UI graphic as a frame around the RectTransform's rectangle. The frame is a closed strip
 * of four quads with an inner and an outer vertex at each corner. The position type decides how
 * far each ring sits inside or outside the rectangle. Each ring's colour is blended with the
 * graphic's colour by the blend mode. The texture's u coordinate runs once around the perimeter
 * and v runs from the inner ring to the outer ring.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxdaTo.UI {
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public sealed class RectLine : MaskableGraphic {
        [SerializeField] private Texture2D _texture;
        [SerializeField] private Color _inColor = Color.white;
        [SerializeField] private Color _outColor = Color.white;
        [SerializeField] private float _size;
        [SerializeField] private RectLineBlendMode _blendMode;
        [SerializeField] private RectLinePositionType _positionType = RectLinePositionType.Middle;


        public override Texture mainTexture {
            // With no texture set, the white texture is used, so only the vertex colours show.
            get { return _texture != null ? _texture : Texture2D.whiteTexture; }
        }

        protected override void OnPopulateMesh(VertexHelper vh) {
            Color32 GetColor(Color target) {
                // Blends the inner or outer colour with the graphic's colour. Any mode other than
                // these three throws.
                switch (_blendMode) {
                    case RectLineBlendMode.Multiply: {
                        target *= color;
                        break;
                    }
                    case RectLineBlendMode.Additive: {
                        target += color;
                        break;
                    }
                    case RectLineBlendMode.Subtract: {
                        target -= color;
                        break;
                    }
                    default: {
                        throw new ArgumentOutOfRangeException();
                    }
                }
                // Alpha always comes from the graphic's colour, whatever the blend mode.
                target.a = color.a;
                return target;
            }

            var rect = GetPixelAdjustedRect();
            var vector = new Vector4(rect.x, rect.y, rect.x + rect.width, rect.y + rect.height);

            float minOffset;
            // Per-axis inset of the inner ring. Example with size 4: Inside gives about 5.66,
            // Middle gives 2.83, and Outside gives 0, so the inner ring lies on the rectangle.
            switch (_positionType) {
                case RectLinePositionType.Inside: {
                    minOffset = _size * Mathf.Sqrt(2.0f);
                    break;
                }
                case RectLinePositionType.Middle: {
                    minOffset = _size * Mathf.Sqrt(2.0f) * 0.5f;
                    break;
                }
                case RectLinePositionType.Outside: {
                    minOffset = 0.0f;
                    break;
                }
                default: {
                    throw new ArgumentOutOfRangeException();
                }
            }

            float maxOffset;
            // Per-axis outset of the outer ring, the mirror image of minOffset. Inside keeps the
            // outer ring on the rectangle.
            switch (_positionType) {
                case RectLinePositionType.Inside: {
                    maxOffset = 0.0f;
                    break;
                }
                case RectLinePositionType.Middle: {
                    maxOffset = _size * Mathf.Sqrt(2.0f) * 0.5f;
                    break;
                }
                case RectLinePositionType.Outside: {
                    maxOffset = _size * Mathf.Sqrt(2.0f);
                    break;
                }
                default: {
                    throw new ArgumentOutOfRangeException();
                }
            }

            var inColor = GetColor(_inColor);
            var outColor = GetColor(_outColor);


            // Clears the mesh so rebuilds do not add up. Vertices are then added in pairs, inner
            // then outer, at each corner.
            vh.Clear();
            {
                var zero = new Vector3(vector.x, vector.y);
                var zeroOne = new Vector3(vector.x, vector.w);
                var oneOne = new Vector3(vector.z, vector.w);
                var oneZero = new Vector3(vector.z, vector.y);
                var minUIVertex = zero + new Vector3(minOffset, minOffset);
                var maxUIVertex = zero + new Vector3(-maxOffset, -maxOffset);


                // Corners are visited bottom-left, top-left, top-right, bottom-right, with u going
                // 0 to 3.
                vh.AddVert(minUIVertex, inColor, new Vector4(0, 0));
                vh.AddVert(maxUIVertex, outColor, new Vector4(0, 1));
                vh.AddVert(zeroOne + new Vector3(minOffset, -minOffset), inColor, new Vector4(1, 0));
                vh.AddVert(zeroOne + new Vector3(-maxOffset, maxOffset), outColor, new Vector4(1, 1));
                vh.AddVert(oneOne + new Vector3(-minOffset, -minOffset), inColor, new Vector4(2, 0));
                vh.AddVert(oneOne + new Vector3(maxOffset, maxOffset), outColor, new Vector4(2, 1));
                vh.AddVert(oneZero + new Vector3(-minOffset, minOffset), inColor, new Vector4(3, 0));
                vh.AddVert(oneZero + new Vector3(maxOffset, -maxOffset), outColor, new Vector4(3, 1));
                // The first pair is repeated with u equal to 4, so the strip closes on itself and
                // the texture wraps fully around.
                vh.AddVert(minUIVertex, inColor, new Vector4(4, 0));
                vh.AddVert(maxUIVertex, outColor, new Vector4(4, 1));


                // Each pair of triangles joins two neighbouring inner/outer pairs into one quad,
                // giving four sides.
                vh.AddTriangle(0, 1, 2);
                vh.AddTriangle(2, 1, 3);
                vh.AddTriangle(2, 3, 4);
                vh.AddTriangle(4, 3, 5);
                vh.AddTriangle(4, 5, 6);
                vh.AddTriangle(6, 5, 7);
                vh.AddTriangle(6, 7, 8);
                vh.AddTriangle(8, 7, 9);
            }
        }
    }
}
