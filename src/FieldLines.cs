/*
 * Singly linked lists: each field line chains points, each holding two XYZ values.
 */
using Tao.OpenGl;
using BiotSavart;
using BiotSavart.Editor;

namespace BiotSavart
{
// field lines
class FieldLinePoint 
{
	public XYZ x;
	public XYZ B;
	public FieldLinePoint next;
}
class FieldLine 
{
	public FieldLinePoint head;
	public FieldLine next;
}
}
