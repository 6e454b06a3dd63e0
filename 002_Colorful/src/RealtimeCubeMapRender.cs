using UnityEngine;


[ExecuteInEditMode]
public class RealtimeCubeMapRender : MonoBehaviour {

    public bool oneFacePerFrame = false;
    public Shader replacementRender;
    Camera cam;

    //render texture, your gave this in the texture slots in the inspector for cubemap reflection 
    public RenderTexture rtex;

    //can make use of this when not using bit masking and changing faces individually
    public LayerMask culling;

    //bit masking stuff
    public bool bit1 = false;
    public bool bit2 = false;
    public bool bit3 = false;
    public bool bit4 = false;
    public bool bit5 = false;
    public bool bit6 = false;


    public int cubemapSize = 128;

    public float zNear = 1.0f;

    public float zFar = 100.0f;

    //your created cubemap
    public Cubemap cb;

    //setup camera colors
    public bool UseBackgroundColor = false;
    public Color32 camBGColor;

    //update cube map only when ON
    public bool reflectON = false;

    Color[] CubeMapColors;


    public int frames;

    //bit masking number e.g. 000011 == 3 == bit 1 and bit 2 being the faces to be rendered in the range bit 6->1, 1 render face, 0 non render.
    public int faceCount;


    // Use this for initialization
    void Start() {

        // With live reflections off, the static cubemap is bound under the same global name
        // shaders read.
        if (!reflectON) {

            Shader.SetGlobalTexture("_CubeRT", cb);

        }

    }


    int i = 0;

    // Update is called once per frame
    void LateUpdate() {



        if (reflectON) {

            i++;


            // frames must be non-zero; every frames-th call is skipped, e.g. frames = 3 renders on
            // two of every three calls.
            if(i % frames == 0) {

                return;


            }


            if(oneFacePerFrame) {


                //so works in the range face 0 - > face 5.
                int faceToRender = Time.frameCount % 6;


                var faceMask = 1 << faceToRender;


                UpdateCubemap(faceMask);

            } else {

                // faceCount's bits and the bit toggles' faces together.
                UpdateCubemap(faceCount | calculateBitMask());

            }

        }

    }

    void UpdateCubemap(int faceMask) {






        // Built once, then reused until OnDisable destroys it.
        if (!cam) {



            GameObject go = new GameObject("CubemapCamera", typeof(Camera));
            go.hideFlags = HideFlags.HideAndDontSave;
            go.transform.position = transform.position;
            go.transform.rotation = Quaternion.identity;
            cam = go.GetComponent<Camera>();
            cam.farClipPlane = zFar;
            cam.cullingMask = (int)culling;
            cam.clearFlags = CameraClearFlags.SolidColor;
            cam.renderingPath = RenderingPath.VertexLit;

            // 90 degrees so each cube face covers exactly one sixth of the view.
            cam.fieldOfView = 90;

            // Disabled so it draws only through RenderToCubemap, never as a normal camera.
            cam.enabled = false;

            cam.SetReplacementShader(replacementRender, "RenderType");

            cam.depth = -1;

            if (UseBackgroundColor) {

                cam.backgroundColor = camBGColor;

            }



        }



        if (!rtex) {

            // Square faces with a 16-bit depth buffer; size applies only when first created.
            rtex = new RenderTexture(cubemapSize, cubemapSize, 16);

            rtex.isCubemap = true;

            rtex.useMipMap = true;

            //hide this since not using it in hierarchy
            rtex.hideFlags = HideFlags.HideAndDontSave;


        }

        //give the cube map render texture to the shader with changes
        Shader.SetGlobalTexture("_CubeRT", rtex);


        cam.transform.position = transform.position;


        // The faces asked for: 1 for the first face up to 32 for the sixth, as bit1 to bit6 give.
        cam.RenderToCubemap(rtex, faceMask);




    }


    /// <summary>
    /// Both are recreated by UpdateCubemap on the next render.
    /// </summary>
    void OnDisable() {

        if (cam)
            DestroyImmediate(cam.gameObject);

        DestroyImmediate(rtex);

    }


    int calculateBitMask() {

        // For example, bit1 and bit3 set give 1 + 4 = 5.
        return 0 + convertBoolToInt(bit1) + 2 * convertBoolToInt(bit2) + 4 * convertBoolToInt(bit3) + 8 * convertBoolToInt(bit4) + 16 * convertBoolToInt(bit5) + 32 * convertBoolToInt(bit6);

    }


    int convertBoolToInt(bool boolValue) {

        //This method converts a bool to int since you can't do 1*true;
        return boolValue ? 1 : 0;

    }

}
