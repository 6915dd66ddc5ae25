/*
 * Each frame maps the sibling Scrollbar's 0–1 value onto the material's _Angle, from about -π to
 * π, and onto a start-to-end colour blend.
 */
using UnityEngine;
using UnityEngine.UI;

public class BindCircleForShader : MonoBehaviour 
{
	[SerializeField]
	Color start;

	[SerializeField]
	Color end;

    [SerializeField]
    Material CircleMaterial;

	Scrollbar scrollbar
    {
        get { return GetComponent<Scrollbar>(); }
    }

    void Update()
    {
        CircleMaterial.SetFloat("_Angle", Mathf.Lerp(-3.14f, 3.14f, scrollbar.value));
        CircleMaterial.SetColor("_Color", Color.Lerp(start, end, scrollbar.value));
    }
}
