/*
 * Evaluates statements in a small array language whose values are row-major double arrays with a
 * rank and shape. ni_parse turns each statement into a doubly linked token list through ni_token's
 * left and right fields, TreeForm relinks those fields into a binary tree, and ni_evaluate_tree
 * walks it, calling the Op* and Primitive* routines. Variables live in the static ni_variable_list
 * and are non-temporary, so ni_release, which those routines apply to consumed operands, frees
 * only intermediates. Static fields such as psfn and resultAssigned pass results from the call
 * that sets them to the code that reads them next.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BiotSavart
{
	/// <summary>
	/// Holds the tokenizer, the tree builder, the evaluator and the variable workspace as static
	/// members, so all evaluations share one workspace and one set of scratch fields.
	/// </summary>
	class Ni
	{
		/// <summary>
		/// Unknown is what ni_new_token leaves; the ni_new_token_* helpers replace it with one of
		/// the other values.
		/// </summary>
		public enum TokenType
		{
			Unknown = 0,
			k_ni_token_number = 1,
			k_ni_token_operator = 2,
			k_ni_token_variable = 3,
			k_ni_token_token_list = 4,
			k_ni_token_string = 5,
		}

		/// <summary>
		/// Indirect marks an entity whose p is borrowed from another entity and read through
		/// indirectionOffset; a Direct entity holds its own elements in order in p.
		/// </summary>
		public enum EntityIndirection
		{
			Direct = 0,
			Indirect = 1,
		}

		/// <summary>
		/// Only Real has storage behind it: ni_entity_allocate creates p just for Real, and the
		/// operator routines check for Real before they touch data.
		/// </summary>
		public enum EntityType
		{
			Real = 0,
			Char = 1,
		}

		/// <summary>
		/// One node of the singly linked workspace list that Lookup searches from ni_variable_list
		/// onward.
		/// </summary>
		public class t_ni_varible_link
		{
			public ni_entity e;
			public t_ni_varible_link next;
		}

		/// <summary>
		/// left and right first link tokens into a doubly linked list in source order; TreeForm
		/// later reuses them as operand subtrees and sets is_tree, which is how the free routines
		/// tell the two uses apart. list holds the nested tokens of a parenthesized or bracketed
		/// group, and value holds a parsed number.
		/// </summary>
		public class ni_token
		{
			public TokenType type;
			public bool is_tree;
			public ni_token left;
			public ni_token right;
			public string s;
			public double value;
			public ni_token list;
		}

		/// <summary>
		/// p holds n doubles in row-major order and shape holds rank extents; rank -1 means no
		/// shape and 0 a scalar. temporary stays true until ni_add_variable puts the entity in the
		/// workspace, foreign_data means p belongs to the caller, and an Indirect entity reads
		/// element i at p[indirectionOffset[i]] inside the array of real_thing.
		/// </summary>
		public class ni_entity
		{
			public bool temporary;
			public EntityIndirection indirection;
			public ni_entity real_thing;
			public string name;
			public EntityType type;
			public bool foreign_data;
			public int n;
			public double[] p;
			public int[] indirectionOffset;
			public int rank;
			public int[] shape;
		}

		public static void ni_forget_string(ref string s)
		{
			s = null;
		}

		/// <summary>
		/// Strings are immutable and String.Clone returns the same instance, so this only copies
		/// the reference; a null argument throws.
		/// </summary>
		public static string ni_save_string(string s)
		{
			return (string)s.Clone();
		}

		/// <summary>
		/// The ni_forget_* helpers free through the matching ni_free_* routine and then null the
		/// caller's variable, so forgetting the same variable twice finds null the second time and
		/// does nothing.
		/// </summary>
		public static void ni_forget_token(ref ni_token p)
		{
			ni_free_token(p);
			p = null;
		}

		/// <summary>
		/// Any node of a list may be passed; the reference is moved back to the head.
		/// </summary>
		public static void ni_rewind_token_list(ref ni_token p)
		{
			p = ni_token_list_get_head(p);
		}

		public static void ni_forget_token_list(ref ni_token p)
		{
			ni_free_token_list(p);
			p = null;
		}

		/// <summary>
		/// Starts a token as an unlinked leaf with no type; the typed constructors below only set
		/// type, plus value or list.
		/// </summary>
		public static ni_token ni_new_token(string q)
		{
			ni_token t = new ni_token();
			t.type = TokenType.Unknown;
			t.is_tree = false;
			t.left = null;
			t.right = null;
			t.s = ni_save_string(q);
			t.value = 0.0;
			t.list = null;

			return t;
		}

		public static ni_token ni_new_token_string(string q)
		{
			ni_token t = ni_new_token(q);
			t.type = TokenType.k_ni_token_string;
			return t;
		}

		public static ni_token ni_new_token_variable(string q)
		{
			ni_token t = ni_new_token(q);
			t.type = TokenType.k_ni_token_variable;
			return t;
		}

		public static ni_token ni_new_token_operator(string q)
		{
			ni_token t = ni_new_token(q);
			t.type = TokenType.k_ni_token_operator;
			return t;
		}

		public static ni_token ni_new_token_number(string q, double v)
		{
			ni_token t = ni_new_token(q);
			t.type = TokenType.k_ni_token_number;
			t.value = v;
			return t;
		}

		/// <summary>
		/// The group token takes ownership of list: freeing the token frees the nested list as
		/// well, unless list is set to null first, as TreeForm does.
		/// </summary>
		public static ni_token ni_new_token_token_list(string q, ni_token list)
		{
			ni_token t = ni_new_token(q);
			t.type = TokenType.k_ni_token_token_list;
			t.list = list;
			return t;
		}

		/// <summary>
		/// Frees one token and, for a group token, the nested list it owns; its left and right
		/// neighbours are not followed.
		/// </summary>
		public static void ni_free_token(ni_token t)
		{
			if (t == null)
				return;

			if (t.type == TokenType.k_ni_token_token_list)
				ni_forget_token_list(ref t.list);

			ni_forget_string(ref t.s);
			free(t);
		}

		public static void ni_token_set_string(ni_token t, string q)
		{
			if (t.s != null)
				ni_forget_string(ref t.s);

			if (q != null)
				t.s = ni_save_string(q);
			else
				t.s = null;
		}

		/// <summary>
		/// Follows left links to the first token of the list; null stays null.
		/// </summary>
		public static ni_token ni_token_list_get_head(ni_token p)
		{
			while (p != null && p.left != null)
				p = p.left;

			return p;
		}

		public static void ni_free_token_list(ni_token p)
		{
			ni_token pnext;

			if (p == null)
				return;

			// A tree node's left and right are subtrees rather than list neighbours, so it is left
			// for ni_free_token_tree.
			if (p.is_tree)
				return;

			// The whole list is freed from its head, whichever node was passed in.
			ni_rewind_token_list(ref p);

			while (p != null)
			{
				// right is read first because forgetting the token nulls p.
				pnext = p.right;
				ni_forget_token(ref p);
				p = pnext;
			}
		}

		/// <summary>
		/// The Forget overloads only clear the caller's reference.
		/// </summary>
		public static void Forget(ref System.Object p)
		{
			p = null;
		}

		public static void Forget(ref double[] p)
		{
			p = null;
		}

		public static void Forget(ref int[] p)
		{
			p = null;
		}

		/// <summary>
		/// Turns a null into an immediate NullReferenceException before the following code
		/// dereferences the value.
		/// </summary>
		public static void FailNIL(System.Object ptr)
		{
			if (ptr == null)
				throw new System.NullReferenceException();
		}

		/// <summary>
		/// A fresh entity is temporary, Real, empty (n 0, p null) and shapeless (rank -1), with a
		/// placeholder name; ni_release frees it until ni_add_variable claims it.
		/// </summary>
		public static ni_entity ni_new_entity()
		{
			ni_entity t = new ni_entity();
			t.temporary = true;
			t.indirection = EntityIndirection.Direct;
			t.real_thing = null;
			t.name = ni_save_string("{no name}");
			t.type = EntityType.Real;
			t.foreign_data = false;
			t.n = 0;
			t.p = null;
			t.rank = -1;
			t.shape = null;

			return t;
		}

		/// <summary>
		/// p is cleared only when the entity owns it; for foreign data the field keeps referring to
		/// the caller's array.
		/// </summary>
		public static void ni_free_entity(ni_entity e)
		{
			if (e == null)
				return;

			ni_forget_string(ref e.name);

			if (!e.foreign_data)
				Forget(ref e.p);
			Forget(ref e.shape);

			free(e);
		}

		/// <summary>
		/// With foreign true the caller's array is wrapped as it is, so writes through either
		/// reference show in both; otherwise the first n values are copied into new storage. The
		/// result is one-dimensional of length n, or shapeless when p ends up null.
		/// </summary>
		public static ni_entity ni_new_entity_from_array(int n, double[] p, bool foreign)
		{
			ni_entity a = ni_new_entity();

			if (foreign == true)
			{
				a.foreign_data = true;
				a.type = EntityType.Real;
				a.n = n;
				a.p = p;
			}
			else
			{
				a.foreign_data = false;
				ni_entity_allocate(a, EntityType.Real, n, EntityIndirection.Direct);

				for (int i = 0; i < n; i++)
					a.p[i] = p[i];
			}

			ni_entity_set_shape_from_data(a);

			return a;
		}

		/// <summary>
		/// The single element forms a rank 0 scalar without a shape array, unlike a length-1 vector
		/// from ni_new_entity_from_length, which gets rank 1 and shape {1}.
		/// </summary>
		public static ni_entity ni_new_entity_from_double(double x)
		{
			ni_entity e = ni_new_entity();

			ni_entity_allocate(e, EntityType.Real, 1, EntityIndirection.Direct);

			e.p[0] = x;
			ni_entity_set_shape(e, 0, null);

			return e;
		}

		/// <summary>
		/// Gives a one-dimensional entity of n zeros, since a new double array starts zeroed, or a
		/// shapeless empty entity when n is below 1.
		/// </summary>
		public static ni_entity ni_new_entity_from_length(EntityType type, int n)
		{
			ni_entity t = ni_new_entity();

			ni_entity_allocate(t, type, n, EntityIndirection.Direct);
			ni_entity_set_shape_from_data(t);

			return t;
		}

		/// <summary>
		/// The element count is the product of the extents: shape {2,3} gives n 6, rank 0 gives one
		/// element and a negative rank none. Only the first rank entries of shape are read, which
		/// lets PrimitiveReduce pass the longer shape of its argument.
		/// </summary>
		public static ni_entity ni_new_entity_from_shape(EntityType type, int rank, int[] shape)
		{
			ni_entity t = ni_new_entity();

			ni_entity_set_shape(t, rank, shape);

			if (rank > 0)
			{
				t.n = shape[0];
				for (int i = 1; i < rank; i++)
					t.n = t.n * shape[i];
			}
			else if (rank == 0)
				t.n = 1;
			else
				t.n = 0;

			int n = t.n;
			t.n = 0;	// not yet allocated: ni_entity_allocate keeps an entity whose size it already has
			ni_entity_allocate(t, type, n, EntityIndirection.Direct);

			return t;
		}

		/// <summary>
		/// A null source gives a plain empty entity. For a Direct Real source the copy has the same
		/// type, count and shape but new zero-filled storage; it sizes a result rather than copying
		/// values.
		/// </summary>
		public static ni_entity ni_new_entity_same_shape_as_entity(ni_entity t)
		{
			if (t == null)
				return ni_new_entity();
			ni_entity e = ni_new_entity();

			ni_entity_set_shape(e, t.rank, t.shape);
			ni_entity_allocate(e, t.type, t.n, t.indirection);

			return e;
		}

		/// <summary>
		/// Present data means the one-dimensional shape {n}; no data means rank -1.
		/// </summary>
		public static void ni_entity_set_shape_from_data(ni_entity e)
		{
			if (e.p != null)
			{
				int[] a = new int[1];

				a[0] = e.n;

				ni_entity_set_shape(e, 1, a);
			}
			else
				ni_entity_set_shape(e, -1, null);
		}

		/// <summary>
		/// The shape array is replaced only when the rank changes, so reshaping to the same rank
		/// writes the new extents into the existing array. Rank 0 or below leaves shape null, and
		/// the copy loop then reads nothing from the shape argument, which may then be null.
		/// </summary>
		public static void ni_entity_set_shape(ni_entity e, int rank, int[] shape)
		{
			if (e.rank != rank)
			{
				Forget(ref e.shape);

				if (rank > 0)
					e.shape = new int[rank];

				e.rank = rank;
			}

			for (int i = 0; i < rank; i++)
				e.shape[i] = shape[i];
		}

		public static void ni_entity_allocate(ni_entity e, EntityType type, int n, EntityIndirection indirected)
		{
			// Foreign data is detached first so that the reuse test below cannot keep the caller's
			// array as this entity's own buffer.
			if (e.foreign_data)
			{
				e.n = 0;
				e.p = null;
				e.foreign_data = false;
			}

			// Existing storage is kept when type, count and indirection already match; its old
			// contents remain, which ni_assign covers by overwriting every element.
			if (e.type == type && e.n == n && e.indirection == indirected)
				return;

			Forget(ref e.p);

			e.type = type;
			e.n = n;
			e.indirection = indirected;

			// Fewer than one element leaves p null.
			if (n < 1)
				return;

			// An indirect entity gets no buffer of its own; OpSubscript points p at the target's
			// array.
			if (indirected == EntityIndirection.Indirect)
				return;

			if (type == EntityType.Real)
			{
				e.p = new double[n];
				FailNIL(e.p);
			}
		}

		/// <summary>
		/// Gathers the elements an indirect entity refers to into a new array, e.g. offsets {2,0}
		/// over {5,6,7} give {7,5}, and drops the link to the source, so later changes to the
		/// result cannot reach the original variable.
		/// </summary>
		public static void ni_entity_make_direct(ni_entity e)
		{
			int i;
			double[] p = null;

			if (e == null)
				return;

			if (e.indirection == EntityIndirection.Direct)
				return;

			if (e.n > 0 && e.type == EntityType.Real)
			{
				p = new double[e.n];

				for (i = 0; i < e.n; i++)
					p[i] = e.p[e.indirectionOffset[i]];
			}

			if (e.foreign_data)
			{
				e.n = 0;
				e.p = null;
				e.foreign_data = false;
			}

			Forget(ref e.p);

			e.p = p;
			e.indirection = EntityIndirection.Direct;
			e.indirectionOffset = null;
			e.real_thing = null;

			return;
		}

		/// <summary>
		/// The destination takes the source's type, count and shape, reusing its own buffer when
		/// type, count and indirection already match, and then receives a copy of every element;
		/// the source is neither changed nor released.
		/// </summary>
		public static void ni_assign(ni_entity dest, ni_entity src)
		{
			ni_entity_allocate(dest, src.type, src.n, EntityIndirection.Direct);
			ni_entity_set_shape(dest, src.rank, src.shape);

			if (src.type == EntityType.Real)
			{
				double[] dp = dest.p, sp = src.p;

				for (int i = 0; i < dest.n; i++)
					dp[i] = sp[i];
			}

			return;
		}

		public static void ni_entity_set_name(ni_entity e, string s)
		{
			ni_forget_string(ref e.name);
			e.name = ni_save_string(s);
		}

		public static void ni_entity_touch(ni_entity e)
		{
			if (e.real_thing != null)
				ni_entity_touch(e.real_thing);
		}

		public static void ni_forget_token_tree(ref ni_token p)
		{
			ni_free_token_tree(p);
			p = null;
		}

		public static bool streq(string a, string b)
		{
			return a == b;
		}

		/// <summary>
		/// Returns the first element of the final statement's result, or 0.0 when evaluation gives
		/// null; the error text comes straight from ni_evaluate.
		/// </summary>
		double ni_evaluate_to_double(string s, out string error)
		{
			double r;
			ni_entity re;
			bool assigned;

			re = ni_evaluate(s, out assigned, out error);

			if (re != null)
				r = re.p[0];
			else
				r = 0.0;

			ni_release(re);

			return r;
		}

		// Answer the entity that is equal to the result of evaluating 's'.
		// The statement is evaluated, including system commands that may be
		// part of s. Use assigned to figure out whether or not the result
		// of the evaluation was an assignment of some kind.
		//
		// If 's' is a single line and the parse finds an error, 'error' contains
		// the unparsable tail of the string.

		public static ni_entity ni_evaluate(string s, out bool assigned, out string error)
		{
			ni_token token_list, tree;
			ni_entity r = null;
			string next = null;

			assigned = false;
			error = null;

			// Statements are handled one at a time; after each, s becomes the text ni_parse left
			// after the terminator, and only the last statement's result is returned.
			while (s != null)
			{
				if (s.Length == 0) break;

				// Blank lines, '%' comments and ')' commands are consumed up to the end of their
				// line without being parsed.
				if (ni_SystemCommand(s))
				{
					// Skip to the line end.

					int i = 0;

					while (i < s.Length)
					{
						if (s[i] == '\r' || s[i] == '\n') break;
						i++;
					}

					next = s.Substring(i);
					s = next.TrimStart("\r\n".ToCharArray());
					continue;
				}

				token_list = ni_parse(s, out next, out error);

				// A null token list, whether from a parse error or from a statement with no
				// tokens, ends the whole evaluation with null.
				if (token_list == null)
					return null;

				tree = TreeForm(token_list);

				if (tree != null)
				{
					r = ni_evaluate_tree(tree);
					ni_forget_token_tree(ref tree);
				}

				// The result may be a view into a variable, for instance the value of an
				// assignment to a subscript; making it direct hands the caller a standalone copy.
				if (r != null)
					ni_entity_make_direct(r);

				// resultAssigned is the static flag that the '=' and op= branches of
				// ni_evaluate_tree set.
				assigned = resultAssigned;

				s = next;
			}

			if (r != null && r.name == null)
				r.name = ni_save_string(s);

			return r;
		}

		/// <summary>
		/// Returns true for a line the evaluator should skip: blank, starting with '%', or starting
		/// with ')' after leading whitespace; any other text is a statement.
		/// </summary>
		public static bool ni_SystemCommand(string s)
		{
			// Get rid of all whitespace at the front: space, \t, \r or \n.
			s = s.TrimStart("\r\n\t ".ToCharArray());

			if (s.Length == 0 || s[0] == '%')	// a blank line, like a comment, is skipped
				return true;

			if (s[0] != ')')
				return false;

			// Trim away end of line characters \r or \n.
			string s1 = s.Substring(1).TrimEnd("\r\n".ToCharArray());

			if (streq(s1, "vars"))
			{
				t_ni_varible_link v;

				if (ni_variable_list != null)
				{
					for (v = ni_variable_list; v != null; v = v.next)
					{
					}
				}
			}
			else if (streq(s1, "fns"))
			{
			}

			return true;
		}

		/* Make a tree representation of the input statement. */
		static ni_token TreeForm(ni_token p0)
		{
			// Works in place: the chosen operator token becomes the root, the list is cut on both
			// sides of it, and each half is rebuilt recursively. The leftmost eligible operator
			// therefore binds loosest and expressions group to the right, so 2*3+4 becomes 2*(3+4)
			// = 14.
			ni_token token, root = null, ptemp;

			if (p0 == null)
				return root;

			// p0 may be any node, such as the token just left of an operator that a caller cut at,
			// so the list is rewound to its head first.
			ni_rewind_token_list(ref p0);

			// Now look for the rhs end of the token list.
			token = p0;
			while (token.right != null)
				token = token.right;
			// ptemp keeps the rightmost token for the subscript scan below.
			ptemp = token;

			// Pick off all the triple stuff at once.
			token = p0;
			while (token != null)
			{
				if (token.type == TokenType.k_ni_token_operator)
				{
					// '[', '_' and '#' are passed over here, so any other operator in the
					// statement outranks subscripting: a[0]=5 splits at '=' first.
					if (token.s[0] != '[' && !streq("_", token.s) && !streq("#", token.s))
					{
						root = token;
						// Cutting the neighbour links turns the left and right parts into separate
						// lists before recursion.
						if (token.left != null)
							token.left.right = null;
						if (token.right != null)
							token.right.left = null;
						root.left = TreeForm(token.left);
						root.right = TreeForm(token.right);
						root.is_tree = true;
						return root;
					}
				}

				token = token.right;
			}

			// Do the subscript.
			token = ptemp;
			// This pass runs only when no other operator is left. Scanning from the right makes
			// the last bracket the root, so a[1][0] indexes the result of a[1].
			while (token != null)
			{
				if (token.type == TokenType.k_ni_token_operator && token.s[0] == '[')
				{
					if (token.left != null)
					{
						// A '[' directly after another operator is not taken as a subscript here
						// and falls through to the last pass.
						if (token.left.type != TokenType.k_ni_token_operator)
						{
							root = token;
							if (token.left != null)
								token.left.right = null;
							if (token.right != null)
								token.right.left = null;
							root.left = TreeForm(token.left);
							root.right = TreeForm(token.right);
							root.is_tree = true;
							return root;
						}
					}
				}
				token = token.left;
			}

			// Pick off all the rest of the operators at once.
			token = p0;
			// '_', '#' and leftover '[' tokens become roots here in the same left-first way.
			while (token != null)
			{
				if (token.type == TokenType.k_ni_token_operator)
				{
					root = token;
					if (token.left != null)
						token.left.right = null;
					if (token.right != null)
						token.right.left = null;
					root.left = TreeForm(token.left);
					root.right = TreeForm(token.right);
					root.is_tree = true;
					return root;
				}
				token = token.right;
			}

			// With no operator left, the statement is one operand or a run of number tokens; a
			// parenthesized group is unwrapped by building the tree of its nested list.
			token = p0;
			if (token.type == TokenType.k_ni_token_token_list)
			{
				root = TreeForm(token.list);
				// The nested list is detached before the wrapper is freed, because freeing a group
				// token frees its list.
				token.list = null;
				ni_forget_token(ref token);
				return root;
			}

			// Otherwise the head stays a list leaf with is_tree false, still linked to any
			// following numbers so that Lookup can read them as one vector.
			root = token;
			return root;
		}

		// Free all the tokens in a tree.

		public static void ni_free_token_tree(ni_token head)
		{
			if (head == null)
				return;

			if (head.is_tree)
			{
				ni_forget_token_tree(ref head.left);
				ni_forget_token_tree(ref head.right);
				ni_forget_token(ref head);
				return;
			}

			ni_forget_token_list(ref head);
		}

		/// <summary>
		/// The invariant culture makes '.' the decimal point whatever the machine's locale; text
		/// double.Parse rejects yields 0.0.
		/// </summary>
		static double my_atof(string pc)
		{
			double r = 0.0;
			try { r = double.Parse(pc, System.Globalization.CultureInfo.InvariantCulture); }
			catch { }
			return r;
		}

		/// <summary>
		/// Splits one statement into a doubly linked token list, stopping at the first carriage
		/// return, newline or ';'. lexpected records whether an operand may start next, which
		/// decides whether a leading '+' or '-' begins a signed number. On success p_next_statement
		/// holds the text after the terminator and any following spaces, newlines or semicolons; on
		/// an unreadable character p_error holds the rest of the statement and null is returned.
		/// </summary>
		public static ni_token ni_parse(string statement, out string p_next_statement, out string p_error)
		{
			string s, pc;
			int k;
			ni_token t = null, t1;
			bool lexpected = true;
			string new_statement;
			string error;
			int itemp;
			ni_token token_list = null;

			s = statement;
			while (s.Length > 0)
			{
				if (s[0] == '\r' || s[0] == '\n' || s[0] == ';')
					break;

				// Blanks and tabs are skipped one character at a time.
				if (s[0] == ' ' || s[0] == '\t')
				{
					k = 1;
					if (k < s.Length)
					{
						s = s.Substring(k);
					}
					else
						s = "";
					continue;
				}
				else if ((k = is_variable(s, out pc)) != 0)
				{
					if (k < s.Length)
					{
						s = s.Substring(k);
					}
					else
						s = "";
					// Known function names become operator tokens that expect an operand after
					// them, like any prefix operator; other names are variables.
					if (is_known_function(pc))
					{
						t = ni_new_token_operator(pc);
						lexpected = true;
					}
					else
					{
						t = ni_new_token_variable(pc);
						lexpected = false;
					}
				}
				else if ((k = is_quoted(s, out pc)) != 0)
				{
					if (k < s.Length)
					{
						s = s.Substring(k);
					}
					else
						s = "";
					t = ni_new_token_string(pc);
					lexpected = false;
				}
				else if ((k = is_subexpression(s, out pc)) != 0)
				{
					if (k < s.Length)
					{
						s = s.Substring(k);
					}
					else
						s = "";
					// Only the group's tokens are kept; its own next-statement and error results
					// are discarded.
					t1 = ni_parse(pc, out new_statement, out error);

					t = ni_new_token_token_list(pc, t1);
					lexpected = false;
				}
				else if ((k = is_subscript(s, out pc)) != 0)
				{
					if (k < s.Length)
					{
						s = s.Substring(k);
					}
					else
						s = "";
					// A subscript adds two tokens: the '[' operator linked here and then the
					// bracket's group token, linked by the shared code below, so a[2] becomes a,
					// [, (2).
					t = ni_new_token_operator("[");
					t.left = token_list;
					if (token_list != null)
						token_list.right = t;
					token_list = t;

					t1 = ni_parse(pc, out new_statement, out error);

					t = ni_new_token_token_list(pc, t1);
					lexpected = false;
				}
				else if ((lexpected && (k = is_number(s, out pc)) != 0) && !(k = is_number(s, out pc)).Equals(0))
				{
					double value = my_atof(pc);
					t = ni_new_token_number(pc, value);
					if (k < s.Length)
					{
						s = s.Substring(k);
					}
					else
						s = "";
					// A sign right after the digits is read as a binary operator: 2-1 gives 2, -,
					// 1, while 2 -1 keeps lexpected set across the space and gives the number run
					// 2 and -1.
					if (s.Length > 0 && (s[0] == '-' || s[0] == '+'))
					{
						//Workaround
						lexpected = false;
					}

				}
				else if ((k = is_operator(s, out pc)) != 0)
				{
					// An operator always expects an operand next, so 3*-2 reads -2 as one number.
					t = ni_new_token_operator(pc);
					s = s.Substring(k);
					lexpected = true;
				}
				else
				{
					// The tokens read so far are discarded; s stays non-empty, so the error path
					// below reports the rest.
					ni_forget_token_list(ref token_list);
					break;
				}

				// Each new token is appended at the tail; token_list tracks the tail until the
				// rewind at the end.
				t.left = token_list;
				if (token_list != null)
					token_list.right = t;
				token_list = t;
			}

			// Leftover text that does not start with a terminator means the loop stopped on an
			// unreadable character.
			if (s.Length > 0 && s[0] != '\r' && s[0] != '\n' && s[0] != ';')
			{
				p_error = s;
				ni_forget_token_list(ref token_list);
				p_next_statement = null;
				return null;
			}

			// The first loop stops at the terminator and the second skips separators, so a=1; b=2
			// leaves b=2 as the next statement.
			for (itemp = 0; itemp < s.Length && s[itemp] != '\r' && s[itemp] != '\n' && s[itemp] != ';'; itemp++)
			{
			}

			for (; itemp < s.Length && (s[itemp] == ' ' || s[itemp] == '\r' || s[itemp] == '\n' || s[itemp] == ';'); itemp++)
			{
			}

			p_next_statement = s.Substring(itemp);
			p_error = null;
			ni_rewind_token_list(ref token_list);

			return token_list;
		}

		/// <summary>
		/// Only ASCII 0 to 9 count, unlike char.IsDigit, which also accepts other Unicode digits.
		/// </summary>
		static bool isdigit(char c)
		{
			const string numbers = "0123456789";

			return numbers.Contains(c.ToString());
		}

		/// <summary>
		/// A state machine over an optional sign, digits, an optional fraction and an optional
		/// exponent; it returns the length of the matched prefix and puts that prefix in q. States:
		/// 0 start, 1 after a sign, 2 integer digits, 3 after a leading '.', 4 fraction, 5 after
		/// 'e', 6 after the exponent sign, 7 exponent digits. For 12.5e-3+x it returns 7, for 1.2.3
		/// it returns 3 (1.2), and for +x it returns 0.
		/// </summary>
		static int is_number(string p, out string q)
		{
			int k = 0, j = 0, state = 0;
			char c;

			q = null;

			while (j < p.Length)
			{
				c = p[j];
				bool isd = isdigit(c);

				if (state == 0)
				{
					if (c == '+' || c == '-')
						state = 1;
					else if (isd)
						state = 2;
					else if (c == '.')
						state = 3;
					else
						return 0;
				}
				else if (state == 1)
				{
					if (c == '.')
						state = 4;
					else if (isd)
						state = 2;
					else
						return 0;
				}
				else if (state == 2)
				{
					if (c == 'e' || c == 'E')
						state = 5;
					else if (isd)
						state = 2;
					else if (c == '.')
						state = 4;
					else
						break;
				}
				else if (state == 3)
				{
					if (isd)
						state = 4;
					else
						return 0;
				}
				else if (state == 4)
				{
					if (c == 'e' || c == 'E')
						state = 5;
					else if (isd)
						state = 4;
					else
						break;
				}
				else if (state == 5)
				{
					if (c == '+' || c == '-')
						state = 6;
					else if (isd)
						state = 7;
					else
						return 0;
				}
				else if (state == 6)
				{
					if (isd)
						state = 7;
					else
						return 0;
				}
				else if (state == 7)
				{
					if (isd)
						state = 7;
					else
						break;
				}
				j++;
				k++;
			}

			q = p.Substring(0, k);

			return k;
		}

		/* Get a variable name from *string, and return it in pc. */
		static int is_variable(string p, out string q)
		{
			int k = 0, j = 0;
			char c;

			c = p[0];
			if (!IsAlpha(c.ToString()))
			{
				q = null;
				return k;
			}

			j++;
			k++;

			while (j < p.Length && IsAlphaNumeric(p[j].ToString()))
			{
				j++;
				k++;
			}

			q = p.Substring(0, k);

			return k;
		}

		/* If *string is a left paren, then scan matching. */
		static int is_subexpression(string p, out string q)
		{
			int k = 0, j = 0, c;

			q = null;

			if (p[j] != '(')
				return j;
			j++;

			c = 0;
			while (j < p.Length)
			{
				if (p[j] == '(')
					c++;
				if (p[j] == ')')
					c--;
				j++;
				if (c < 0)
					break;
				k++;
			}

			q = p.Substring(1, k);

			return j;
		}

		/* If *string is a left bracket, then scan matching. */
		static int is_subscript(string p, out string q)
		{
			int k = 0, j = 0, c;

			if (p[j] != '[')
			{
				q = null;
				return k;
			}

			j++;
			k++;
			c = 0;
			while (j < p.Length)
			{
				if (p[j] == '[')
					c++;
				if (p[j] == ']')
					c--;
				if (c < 0)
				{
					k++;
					break;
				}
				j++;
				k++;
			}

			q = p.Substring(1, k - 2);

			return k;
		}

		/// <summary>
		/// Returns the length through the closing quote character c, with both quotes kept in q; an
		/// unclosed quote takes the rest of the string.
		/// </summary>
		static int is_quoted(string p, out string q)
		{
			int k = 0, j = 0;
			char c = '\x0022';

			if (p[j] != c)
			{
				q = null;
				return k;
			}

			j++;
			k++;
			while (j < p.Length)
			{
				if (p[j] == c)
				{
					k++;
					break;
				}
				j++;
				k++;
			}

			q = p.Substring(0, k);

			return k;
		}

		/* If *string is an operator, return 1, else return 0. */
		static string known_operators = ".=+-*/^,<>!_#?:";

		/// <summary>
		/// Returns the operator's length, 1 to 3, with its text in q, or 0 when the first character
		/// is not in known_operators; three-character forms like +.* are tried before two-character
		/// forms like &lt;=.
		/// </summary>
		static int is_operator(string p, out string q)
		{
			q = p.Substring(0, 1);
			if (!known_operators.Contains(q))
				return 0;
			// the operators of two and three characters that the evaluator knows: <= >= == += -= *= /= and inner products such as +.*
			if (p.Length > 2 && p[1] == '.' && "+-*/^<>".Contains(q) && "+-*/^<>".Contains(p[2].ToString()))
				q = p.Substring(0, 3);
			else if (p.Length > 1 && p[1] == '=' && "<>=+-*/".Contains(q))
				q = p.Substring(0, 2);
			return q.Length;
		}

		/// <summary>
		/// The names are separated by colons so that is_known_function matches whole names only.
		/// </summary>
		static string known_functions = ":sqrt:sin:cos:tan:log:log10:exp:abs:acos:asin:atan:sinh:cosh:tanh:asinh:acosh:atanh:floor:ceil:randn:iota:size:grup:grdn:invert:execute:take:besj:besy:sbesj:sbesy:sbesk:fft:select:reduce:integrate:scan:erf:erfc:j0:";

		static bool is_known_function(string s)
		{
			// Wrapping s in colons makes log match :log: but not lo or og.
			string ks = ":" + s + ":";

			return known_functions.Contains(ks);
		}

		/// <summary>
		/// Writes rightArg into leftArg and returns leftArg, which is not released because it is
		/// normally a workspace variable or a view of one. For an indirect leftArg the values go
		/// through the offsets into the variable's own array and repeat cyclically, so a[0 1 2] = 7
		/// 8 stores 7, 8, 7; otherwise ni_assign replaces leftArg's contents and shape.
		/// </summary>
		static ni_entity OpAssign(ni_entity leftArg, ni_entity rightArg)
		{
			if (leftArg != null && rightArg != null)
			{
				if (leftArg.indirection == EntityIndirection.Indirect)
				{
					// Writes through a view need matching types; on a mismatch nothing is written
					// and null is returned.
					if (leftArg.type != rightArg.type)
						return null;

					if (leftArg.type == EntityType.Real)
					{
						for (int i = 0; i < leftArg.n; i++)
							leftArg.p[leftArg.indirectionOffset[i]] = rightArg.p[i % rightArg.n];
					}
				}
				else
					ni_assign(leftArg, rightArg);

				ni_entity_touch(leftArg);
			}

			ni_release(rightArg);

			return leftArg;
		}

		/// <summary>
		/// Applies +, -, * or / in place and returns leftArg. The right operand repeats cyclically,
		/// so a = 1 2 3 4 followed by a += 10 20 gives 11 22 13 24; for a subscripted left side the
		/// update goes through indirectionOffset into the variable itself. Any other c, or a
		/// non-Real operand, leaves leftArg unchanged.
		/// </summary>
		static ni_entity OpAssignOp(ni_entity leftArg, ni_entity rightArg, int c)
		{
			int i;

			if (leftArg != null && rightArg != null)
				if (leftArg.type == EntityType.Real && leftArg.type == rightArg.type)
				{
					if (leftArg.indirection == EntityIndirection.Indirect)
					{
						double[] p = rightArg.p;

						switch (c)
						{
							case '+':
								for (i = 0; i < leftArg.n; i++)
									leftArg.p[leftArg.indirectionOffset[i]] += p[i % rightArg.n];
								break;
							case '-':
								for (i = 0; i < leftArg.n; i++)
									leftArg.p[leftArg.indirectionOffset[i]] -= p[i % rightArg.n];
								break;
							case '*':
								for (i = 0; i < leftArg.n; i++)
									leftArg.p[leftArg.indirectionOffset[i]] *= p[i % rightArg.n];
								break;
							case '/':
								for (i = 0; i < leftArg.n; i++)
									leftArg.p[leftArg.indirectionOffset[i]] /= p[i % rightArg.n];
								break;
							default:
								break;
						}
					}
					else
					{
						double[] p = rightArg.p, q = leftArg.p;

						switch (c)
						{
							case '+':
								for (i = 0; i < leftArg.n; i++)
									q[i] += p[i % rightArg.n];
								break;
							case '-':
								for (i = 0; i < leftArg.n; i++)
									q[i] -= p[i % rightArg.n];
								break;
							case '*':
								for (i = 0; i < leftArg.n; i++)
									q[i] *= p[i % rightArg.n];
								break;
							case '/':
								for (i = 0; i < leftArg.n; i++)
									q[i] /= p[i % rightArg.n];
								break;
							default:
								break;
						}

					}
					ni_entity_touch(leftArg);
				}

			ni_release(rightArg);

			return leftArg;
		}

		/// <summary>
		/// OpGrade points these at the index vector being sorted and at the values it indexes, so
		/// the compare and swap helpers below can work by position; they hold meaningful data only
		/// during an OpGrade call.
		/// </summary>
		static double[] grade_index_vect;
		static double[] grade_double_vect;

		/// <summary>
		/// Compares the values whose indices sit in slots i and j: -1, 0 or 1 for less, equal or
		/// greater; gradedown_compare gives the opposite sign.
		/// </summary>
		static int gradeup_compare(int i, int j)
		{
			double x = grade_double_vect[(int)grade_index_vect[i]];
			double y = grade_double_vect[(int)grade_index_vect[j]];

			if (x < y)
				return -1;
			if (x > y)
				return 1;
			return 0;
		}

		static int gradedown_compare(int i, int j)
		{
			double x = grade_double_vect[(int)grade_index_vect[i]];
			double y = grade_double_vect[(int)grade_index_vect[j]];

			if (x > y)
				return -1;
			if (x < y)
				return 1;
			return 0;
		}

		static void grade_swap(int i, int j)
		{
			int t = (int)grade_index_vect[i];
			grade_index_vect[i] = grade_index_vect[j];
			grade_index_vect[j] = t;
		}

		/// <summary>
		/// Returns the permutation of indices that sorts arg ascending (grup) or descending (grdn),
		/// found by an insertion sort of the indices 0..n-1. Equal values are not swapped, so ties
		/// keep their original order. For 30 10 20, grup gives 1 2 0 and grdn gives 0 2 1.
		/// </summary>
		static ni_entity OpGrade(ni_entity arg, bool reverse)
		{
			ni_entity r = null;

			if (arg != null)
				if (arg.type == EntityType.Real)
				{
					r = ni_new_entity_same_shape_as_entity(arg);
					FailNIL(r);

					double[] t = r.p;
					for (int i = 0; i < arg.n; i++)
						t[i] = i;

					// The result's own buffer serves as the index vector being sorted, so the
					// sorted indices end up as the result.
					grade_index_vect = t;
					grade_double_vect = arg.p;
					for (int i = 1; i < arg.n; i++)
						for (int j = i; j > 0 && (reverse ? gradedown_compare(j - 1, j) : gradeup_compare(j - 1, j)) > 0; j--)
							grade_swap(j - 1, j);
				}

			ni_release(arg);

			return r;
		}

		static ni_entity OpDomino(ni_entity leftArg, ni_entity rightArg)
		{
			ni_entity r = null;
			ni_release(leftArg);
			ni_release(rightArg);
			return r;
		}

		static ni_entity OpIntegrate(ni_entity leftArg, ni_entity rightArg)
		{
			ni_entity r = null;

			ni_release(leftArg);
			ni_release(rightArg);
			return r;
		}

		/// <summary>
		/// Monadic size returns the shape as a vector, 2 3 for shape {2,3}, with 1 for a scalar and
		/// an empty result for a shapeless entity. Dyadic size reshapes: the left values, truncated
		/// to int, give the extents, their product gives the count, and the right values fill it
		/// cyclically, so 2 3 size 1 2 gives a 2 by 3 array 1 2 1 2 1 2. An empty left operand
		/// gives a one-element rank 0 result.
		/// </summary>
		static ni_entity OpSize(ni_entity leftArg, ni_entity rightArg)
		{
			ni_entity r = null;
			int len, ix;
			int[] s = null;

			if (rightArg == null)
				return r;

			if (leftArg == null)
			{
				if (rightArg.rank > 0)
					r = ni_new_entity_from_length(EntityType.Real, rightArg.rank);
				else if (rightArg.rank == 0)
				{
					r = ni_new_entity_from_double(1.0);
				}
				else
					r = ni_new_entity();

				FailNIL(r);

				double[] p = r.p;
				for (int i = 0; i < rightArg.rank; i++)
					p[i] = rightArg.shape[i];
				return r;
			}

			if (leftArg.type != EntityType.Real)
				return r;

			len = leftArg.n;
			s = null;

			if (len > 0)
			{
				double[] p = leftArg.p;
				s = new int[len];
				ix = (int)p[0];
				s[0] = ix;

				for (int i = 1; i < len; i++)
				{
					s[i] = (int)p[i];
					ix = ix * (int)p[i];
				}
			}
			else if (len == 0)
				ix = 1;
			else
				ix = 0;

			r = ni_new_entity_from_length(rightArg.type, ix);
			FailNIL(r);

			ni_entity_set_shape(r, len, s);
			Forget(ref s);

			if (rightArg.type == EntityType.Real)
			{
				double[] temp = r.p;
				double[] right = rightArg.p;
				for (int j = 0; j < ix; j++)
					temp[j] = right[j % rightArg.n];
			}

			ni_release(leftArg);
			ni_release(rightArg);

			return r;
		}

		/// <summary>
		/// Keeps the elements of rightArg at positions where leftArg is non-zero, in order: 1 0 1
		/// select 4 5 6 gives 4 6. The first pass counts the kept elements to size the result.
		/// </summary>
		static ni_entity OpSelect(ni_entity leftArg, ni_entity rightArg)
		{
			ni_entity r = null;

			if (rightArg != null && leftArg != null && leftArg.type == EntityType.Real)
			{
				double[] p;
				int m, n;
				int len = leftArg.n;
				m = 0;
				p = leftArg.p;

				for (int i = 0; i < len; i++)
					if (0.0 != p[i])
						m++;

				r = ni_new_entity_from_length(rightArg.type, m);
				FailNIL(r);
				if (rightArg.type == EntityType.Real)
				{
					double[] q = leftArg.p, p2 = rightArg.p, v = r.p;

					n = 0;

					for (int i = 0; i < len; i++)
					{
						if (0.0 != q[i])
							v[n++] = p2[i];
					}
				}
			}

			ni_release(leftArg);
			ni_release(rightArg);

			return r;
		}

		static ni_entity OpTake(ni_entity leftArg, ni_entity rightArg)
		{
			ni_entity r = null;

			ni_release(leftArg);
			ni_release(rightArg);

			return r;
		}

		/// <summary>
		/// Indices are truncated to int and clamped into 0..n-1, so over three elements 7 selects
		/// the last and -1 the first. A temporary leftArg is copied element by element and
		/// released. A workspace variable instead yields an indirect view that shares its array
		/// through indirectionOffset and names it in real_thing, which lets a[1] = 5 and a[1] += 2
		/// write into a.
		/// </summary>
		static ni_entity OpSubscript(ni_entity leftArg, ni_entity rightArg)
		{
			ni_entity r = null;

			int len, i, j;
			double[] p, q;

			if (leftArg != null && rightArg != null)
				if (rightArg.type == EntityType.Real)
					if (leftArg.n >= 1)
					{
						len = rightArg.n;
						p = rightArg.p;
						if (len > 0)
						{
							if (leftArg.temporary)
							{
								r = ni_new_entity_from_length(leftArg.type, len);
								FailNIL(r);

								for (i = 0; i < len; i++)
								{
									j = (int)p[i];

									if (j < 0)
										j = 0;
									if (j > leftArg.n - 1)
										j = leftArg.n - 1;

									if (leftArg.type == EntityType.Real)
									{
										q = leftArg.p;
										r.p[i] = q[j];
									}
								}

								ni_release(leftArg);
							}
							else
							{
								r = ni_new_entity_from_length(leftArg.type, len);
								FailNIL(r);
								r.indirection = EntityIndirection.Indirect;
								r.real_thing = leftArg;
								r.p = leftArg.p;
								r.indirectionOffset = new int[len];

								for (i = 0; i < len; i++)
								{
									j = (int)p[i];

									if (j < 0)
										j = 0;
									if (j > leftArg.n - 1)
										j = leftArg.n - 1;

									if (leftArg.type == EntityType.Real)
									{
										r.indirectionOffset[i] = j;
									}
								}
							}
						}
					}

			ni_release(rightArg);

			return r;
		}

		/// <summary>
		/// Dyadic comma joins two operands of the same type into one vector, 1 2 , 3 giving 1 2 3
		/// with rank 1 whatever their shapes; monadic comma returns a copy of its operand with the
		/// same shape. Different types give null.
		/// </summary>
		static ni_entity OpComma(ni_entity leftArg, ni_entity rightArg)
		{
			ni_entity r = null;
			int len;

			if (rightArg != null)
			{
				if (leftArg == null)
				{
					r = ni_new_entity();
					ni_assign(r, rightArg);
				}
				else if (leftArg.type == rightArg.type)
				{
					len = leftArg.n + rightArg.n;
					r = ni_new_entity_from_length(leftArg.type, len);
					FailNIL(r);
					if (r.type == EntityType.Real)
					{
						double[] rp = r.p;
						double[] lp = leftArg.p, rp2 = rightArg.p;
						for (int i = 0; i < leftArg.n; i++)
							rp[i] = lp[i];
						for (int i = 0; i < rightArg.n; i++)
							rp[leftArg.n + i] = rp2[i];
					}
				}
			}

			ni_release(leftArg);
			ni_release(rightArg);

			return r;
		}

		// Delegate integration

		private delegate double GenericBinaryOperator(double x, double y);
		private delegate double GenericUnaryOperator(double x);
		private delegate double GenericBesselFunction(int m, double y);

		// Other Methods ported from C.

		static double p_fmod(double x, double y)
		{
			return x % y;	// C's fmod: the remainder takes the sign of x
		}

		static double p_atan2(double x, double y)
		{
			return Math.Atan2(x, y);
		}

		static double p_erf(double x)
		{
			return erf(x);
		}

		static double p_erfc(double x)
		{
			return erfc(x);
		}

		static double p_sqrt(double x)
		{
			return Math.Sqrt(x);
		}

		static double p_sin(double x)
		{
			return Math.Sin(x);
		}

		static double p_cos(double x)
		{
			return Math.Cos(x);
		}

		static double p_tan(double x)
		{
			return Math.Tan(x);
		}

		static double p_log(double x)
		{
			return Math.Log(x);
		}

		static double p_log10(double x)
		{
			return Math.Log10(x);
		}

		static double p_exp(double x)
		{
			return Math.Exp(x);
		}

		static double p_fabs(double x)
		{
			if (x >= 0.0)
				return x;
			else
				return -x;
		}

		static double p_acos(double x)
		{
			return Math.Acos(x);
		}

		static double p_asin(double x)
		{
			return Math.Asin(x);
		}

		static double p_atan(double x)
		{
			return Math.Atan(x);
		}

		static double p_cosh(double x)
		{
			return Math.Cosh(x);
		}

		static double p_sinh(double x)
		{
			return Math.Sinh(x);
		}

		static double p_tanh(double x)
		{
			return Math.Tanh(x);
		}

		static double p_acosh(double x)
		{
			return acosh(x);
		}

		static double p_asinh(double x)
		{
			return asinh(x);
		}

		static double p_atanh(double x)
		{
			return atanh(x);
		}

		static double p_floor(double x)
		{
			return Math.Floor(x);
		}

		static double p_ceil(double x)
		{
			return Math.Ceiling(x);
		}

		/// <summary>
		/// The psfn_* functions are the element operations SetPrimitiveOp installs; comparisons
		/// give 1.0 for true and 0.0 for false.
		/// </summary>
		static double psfn_plus(double x, double y)
		{
			return x + y;
		}

		static double psfn_minus(double x, double y)
		{
			return x - y;
		}

		static double psfn_times(double x, double y)
		{
			return x * y;
		}

		static double psfn_divide(double x, double y)
		{
			return x / y;
		}

		static double psfn_gt(double x, double y)
		{
			return (x > y) ? 1.0 : 0.0;
		}

		static double psfn_ge(double x, double y)
		{
			return (x >= y) ? 1.0 : 0.0;
		}

		static double psfn_eq(double x, double y)
		{
			return (x == y) ? 1.0 : 0.0;
		}

		static double psfn_le(double x, double y)
		{
			return (x <= y) ? 1.0 : 0.0;
		}

		static double psfn_lt(double x, double y)
		{
			return (x < y) ? 1.0 : 0.0;
		}

		/// <summary>
		/// Arguments are reversed so that x|y is y reduced by x. IEEERemainder rounds the quotient
		/// to nearest, so 3|10 gives 1 but 3|11 gives -1, whereas the C-style fmod gives 2 for 11
		/// and 3.
		/// </summary>
		static double psfn_residue(double x, double y)
		{
			return Math.IEEERemainder(y, x);
		}

		/// <summary>
		/// Logarithm of y to base x: 2 log 8 gives 3.
		/// </summary>
		static double psfn_log(double x, double y)
		{
			return Math.Log(y) / Math.Log(x);
		}

		static double psfn_pow(double x, double y)
		{
			return Math.Pow(x, y);
		}

		static double psfc_gt(char x, char y)
		{
			return (x > y) ? 1 : 0;
		}

		static double psfc_ge(char x, char y)
		{
			return (x >= y) ? 1 : 0;
		}

		static double psfc_eq(char x, char y)
		{
			return (x == y) ? 1 : 0;
		}

		static double psfc_le(char x, char y)
		{
			return (x <= y) ? 1 : 0;
		}

		static double psfc_lt(char x, char y)
		{
			return (x < y) ? 1 : 0;
		}

		/// <summary>
		/// Set by SetPrimitiveOp and read by the caller right after; OpInner copies it into a local
		/// before its second call overwrites it.
		/// </summary>
		static GenericBinaryOperator psfn;

		/// <summary>
		/// Returns false on success, having stored the function for op in psfn, and true when op is
		/// unknown or type is not Real, in which case psfn keeps its previous value. 'L', 'G', '='
		/// and 'V' are the codes ni_evaluate_tree passes for &lt;=, &gt;=, == and dyadic log.
		/// </summary>
		static bool SetPrimitiveOp(char op, EntityType type)
		{
			if (type == EntityType.Real)
			{
				switch (op)
				{
					case '+':
						psfn = new GenericBinaryOperator(psfn_plus);
						break;
					case '-':
						psfn = new GenericBinaryOperator(psfn_minus);
						break;
					case '*':
						psfn = new GenericBinaryOperator(psfn_times);
						break;
					case '/':
						psfn = new GenericBinaryOperator(psfn_divide);
						break;
					case '^':
						psfn = new GenericBinaryOperator(psfn_pow);
						break;
					case '<':
						psfn = new GenericBinaryOperator(psfn_lt);
						break;
					case 'L':
						psfn = new GenericBinaryOperator(psfn_le);
						break;
					case '=':
						psfn = new GenericBinaryOperator(psfn_eq);
						break;
					case 'G':
						psfn = new GenericBinaryOperator(psfn_ge);
						break;
					case '>':
						psfn = new GenericBinaryOperator(psfn_gt);
						break;
					case '|':
						psfn = new GenericBinaryOperator(psfn_residue);
						break;
					case 'V':
						psfn = new GenericBinaryOperator(psfn_log);
						break;
					default:
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Applies psfn element by element with scalar extension: a one-element operand pairs with
		/// every element of the other, so 1 2 3 + 10 gives 11 12 13; otherwise the counts must
		/// match or the result is null. The result takes the count and shape of the longer operand,
		/// the right one on a tie.
		/// </summary>
		static ni_entity OpPrimitive2(char op, ni_entity leftArg, ni_entity rightArg)
		{
			ni_entity r = null;
			double[] p, lp, rp;
			int len, j;
			bool lo, ro;

			if (leftArg != null)
				if (rightArg != null)
				{
					if (leftArg.type == rightArg.type)
						if (!SetPrimitiveOp(op, leftArg.type))
						{
							lo = (leftArg.n == 1);
							ro = (rightArg.n == 1);

							if (lo || ro || leftArg.n == rightArg.n)
							{
								if (leftArg.n > rightArg.n)
								{
									r = ni_new_entity_from_length(EntityType.Real, leftArg.n);
									ni_entity_set_shape(r, leftArg.rank, leftArg.shape);
								}
								else
								{
									r = ni_new_entity_from_length(EntityType.Real, rightArg.n);
									ni_entity_set_shape(r, rightArg.rank, rightArg.shape);
								}
								len = r.n;
								p = r.p;

								if (leftArg.type == EntityType.Real)
								{
									lp = leftArg.p;
									rp = rightArg.p;

									if (lo)
										for (j = 0; j < len; j++)
											p[j] = psfn(lp[0], rp[j]);
									else if (ro)
										for (j = 0; j < len; j++)
											p[j] = psfn(lp[j], rp[0]);
									else
										for (j = 0; j < len; j++)
											p[j] = psfn(lp[j], rp[j]);
								}
							}
						}

				}

			ni_release(leftArg);
			ni_release(rightArg);

			return r;
		}

		/// <summary>
		/// Unlike OpPrimitive2, any two lengths combine: both operands are indexed modulo their
		/// counts up to the longer count, so 1 5 9 min 4 6 pairs 1-4, 5-6, 9-4 and gives 1 5 4.
		/// </summary>
		static ni_entity OpGeneric2(GenericBinaryOperator f, ni_entity leftArg, ni_entity rightArg)
		{
			ni_entity r = null;

			int i, len;
			double[] p, lp, rp;

			if (leftArg != null && rightArg != null)
				if (leftArg.type == EntityType.Real && rightArg.type == EntityType.Real)
				{
					r = ni_new_entity_same_shape_as_entity(leftArg.n > rightArg.n ? leftArg : rightArg);
					FailNIL(r);

					len = r.n;
					p = r.p;
					lp = leftArg.p;
					rp = rightArg.p;

					for (i = 0; i < len; i++)
						p[i] = f(lp[i % leftArg.n], rp[i % rightArg.n]);
				}

			ni_release(leftArg);
			ni_release(rightArg);

			return r;
		}

		/// <summary>
		/// Generalized inner product in which op1 folds and op2 combines, so +.* is the matrix
		/// product. The result shape is the left shape without its last extent followed by the
		/// right shape without its first, and those two extents must be equal. The element for left
		/// row i and right column k folds f left to right over g(lp[i*lshape+j], rp[j*n+k]); for 1
		/// 2 and 3 4, +.* gives 1*3 + 2*4 = 11 and -.* gives 3 - 8 = -5.
		/// </summary>
		static ni_entity OpInner(char op1, char op2, ni_entity leftArg, ni_entity rightArg)
		{
			ni_entity r = null;
			double[] p, lp, rp;
			int n, sum, count, lshape;
			int i, j, k;
			GenericBinaryOperator psfn1, psfn2;
			int[] s = null;

			if (leftArg != null && rightArg != null)
				if (leftArg.type == EntityType.Real && leftArg.type == rightArg.type)
					if (!SetPrimitiveOp(op1, leftArg.type))
					{
						psfn1 = psfn;

						if (!SetPrimitiveOp(op2, leftArg.type))
						{
							psfn2 = psfn;

							if (leftArg.rank >= 1 && rightArg.rank >= 1 && leftArg.shape[leftArg.rank - 1] == rightArg.shape[0])
							{
								// n is the result rank here; a rank 0 result needs no shape array.
								n = leftArg.rank + rightArg.rank - 2;

								if (n > 0)
								{
									s = new int[n];

									count = 0;
									for (i = 0; i < leftArg.rank - 1; i++)
										s[count++] = leftArg.shape[i];
									for (i = 0; i < rightArg.rank - 1; i++)
										s[count++] = rightArg.shape[i + 1];
								}

								r = ni_new_entity_from_shape(EntityType.Real, n, s);
								FailNIL(r);

								lshape = rightArg.shape[0];

								// sum counts the left rows; n is reused below for the number of
								// right columns.
								sum = 1;
								for (i = 0; i < leftArg.rank - 1; i++)
									sum *= leftArg.shape[i];

								n = 1;
								for (i = 1; i < rightArg.rank; i++)
									n *= rightArg.shape[i];

								p = r.p;
								lp = leftArg.p;
								rp = rightArg.p;
								int q = 0;

								for (i = 0; i < sum; i++)
									for (k = 0; k < n; k++)
									{
										p[q] = psfn2(lp[i * lshape], rp[k]);

										for (j = 1; j < lshape; j++)
											p[q] = psfn1(p[q], psfn2(lp[i * lshape + j], rp[j * n + k]));

										q++;
									}
							}
						}
					}

			ni_release(leftArg);
			ni_release(rightArg);

			return r;
		}

		/// <summary>
		/// n ? m draws n distinct integers from 0..m-1, n being clipped to m and to at least 0.
		/// Each draw takes a random position in the shrinking pool d and closes the gap by shifting
		/// the tail down, so 3 ? 5 can give 4 0 2 but never a repeat.
		/// </summary>
		static ni_entity OpDeal(ni_entity ex, ni_entity ey)
		{
			int[] d;
			int n, m, k, j;
			ni_entity r = null;
			double[] p;

			if (ex != null && ey != null)
				if (ex.type == EntityType.Real && ey.type == EntityType.Real && ex.n == 1 && ey.n == 1)
				{
					n = (int)ex.p[0];
					m = (int)ey.p[0];
					if (n > m)
						n = m;
					if (n < 0)
						n = 0;

					r = ni_new_entity_from_length(EntityType.Real, n);
					FailNIL(r);

					p = r.p;

					d = new int[m];
					FailNIL(d);

					for (k = 0; k < m; k++)
						d[k] = k;

					for (k = 0; k < n; k++)
					{
						// m shrinks after each draw and unif stays below 1, so j stays inside the
						// remaining pool.
						j = (int)(m * unif());
						p[k] = d[j];

						for (; j < m - 1; j++)
							d[j] = d[j + 1];

						m--;
					}
					free(d);
				}

			ni_release(ex);
			ni_release(ey);

			return r;
		}

		static ni_entity OpFFT(ni_entity ex, ni_entity ey)
		{
			ni_entity r = null;
			int i, sign, nn;
			double[] p;

			if (ex != null && ey != null)
				if (ex.type == EntityType.Real && ey.type == EntityType.Real && ex.n == 1)
				{
					p = ex.p;
					sign = (int)p[0];
					if (sign < 0)
						sign = -1;
					else
						sign = 1;

					nn = 1;
					while (nn < ey.n)
						nn *= 2;

					if (nn == ey.n)
					{
						r = ni_new_entity_same_shape_as_entity(ey);
						FailNIL(r);
						double[] res = r.p, val = ey.p;

						for (i = 0; i < r.n; i++)
							res[i] = val[i];
					}
				}

			ni_release(ex);
			ni_release(ey);

			return r;
		}

		static ni_entity OpBessel(GenericBesselFunction f, ni_entity ex, ni_entity ey)
		{
			int i;
			int n;
			ni_entity r = null;
			double[] op;
			double[] p, val;
			if (ex != null && ey != null)
				if (ex.type == EntityType.Real && ey.type == EntityType.Real && ex.n == 1)
				{
					op = ex.p;
					n = (int)op[0];
					if (n >= 0)
					{
						r = ni_new_entity_same_shape_as_entity(ey);
						FailNIL(r);

						p = r.p;
						val = ey.p;

						for (i = 0; i < r.n; i++)
							p[i] = f(n, val[i]);
					}
				}

			ni_release(ex);
			ni_release(ey);

			return r;
		}

		/// <summary>
		/// Folds along the last axis from left to right: sum is the number of rows, the product of
		/// all other extents, and the result keeps the leading rank-1 extents. For shape {2,3}
		/// holding 1..6, '+' gives 6 15; on a vector the result is a scalar, and '-' on 1 2 3 gives
		/// (1-2)-3 = -4.
		/// </summary>
		static ni_entity PrimitiveReduce(char op, ni_entity arg)
		{
			ni_entity r = null;
			int len, sum;
			double[] p, t;
			int j, k;

			if (arg != null && arg.type == EntityType.Real && arg.rank >= 1)
				if (!SetPrimitiveOp(op, arg.type))
				{
					sum = 1;
					for (j = 0; j < arg.rank - 1; j++)
						sum *= arg.shape[j];

					// j equals rank-1 after the loop, so len is the last extent.
					len = arg.shape[j];
					r = ni_new_entity_from_shape(EntityType.Real, arg.rank - 1, arg.shape);
					FailNIL(r);
					p = r.p;
					t = arg.p;

					k = 0;
					for (j = 0; j < sum; j++)
					{
						p[j] = t[k++];

						for (int i = 1; i < len; i++)
							p[j] = psfn(p[j], t[k++]);
					}
				}

			ni_release(arg);

			return r;
		}

		/// <summary>
		/// Running fold along the last axis, row by row: '+' turns 1 2 3 into 1 3 6, and a 2 by 2
		/// array 1 2 3 4 into 1 3 3 7. The values are copied first, then each element is combined
		/// with its already-scanned left neighbour.
		/// </summary>
		static ni_entity PrimitiveScan(char op, ni_entity arg)
		{
			ni_entity r = null;
			int sum;
			int len, i;
			int j;

			if (arg != null)
				if (arg.type == EntityType.Real)
				{
					sum = 1;
					for (j = 0; j < arg.rank - 1; j++)
						sum *= arg.shape[j];

					// A scalar or shapeless argument counts as one row of length 1.
					len = j < arg.rank ? arg.shape[j] : 1;
					r = ni_new_entity_same_shape_as_entity(arg);
					FailNIL(r);

					double[] p = r.p, q = arg.p;

					if (!SetPrimitiveOp(op, arg.type))
					{
						for (i = 0; i < arg.n; i++)
							p[i] = q[i];

						for (i = 0; i < sum; i++)
						{
							int row = i * len;

							for (j = 1; j < len; j++)
								p[row + j] = psfn(p[row + j - 1], p[row + j]);
						}
					}
				}

			ni_release(arg);

			return r;
		}

		/// <summary>
		/// Monadic operators applied element by element: '-' negates, '*' gives the sign -1, 0 or
		/// 1, '/' the reciprocal, '!' 1 for zero and 0 otherwise, '^' the exponential, '|' the
		/// absolute value, and '?' a random integer from 0 up to but below the value, so ?6 gives 0
		/// to 5.
		/// </summary>
		static ni_entity OpPrimitive1(char c, ni_entity arg)
		{
			ni_entity r = null;
			int len, i;
			double[] p, q;

			if (arg != null)
				if (arg.type == EntityType.Real)
				{
					r = ni_new_entity_same_shape_as_entity(arg);
					FailNIL(r);

					len = arg.n;
					p = arg.p;
					q = r.p;

					switch (c)
					{
						case '-':
							for (i = 0; i < len; i++)
								q[i] = -p[i];
							break;
						case '*':
							for (i = 0; i < len; i++)
							{
								if (p[i] == 0.0)
									q[i] = 0.0;
								else if (p[i] > 0.0)
									q[i] = 1.0;
								else
									q[i] = -1.0;
							}
							break;
						case '/':
							for (i = 0; i < len; i++)
								q[i] = 1.0 / p[i];
							break;
						case '!':
							for (i = 0; i < len; i++)
								q[i] = (p[i] == 0.0) ? 1.0 : 0.0;
							break;
						case '^':
							for (i = 0; i < len; i++)
								q[i] = Math.Exp(p[i]);
							break;
						case '\u00A5':
							for (i = 0; i < len; i++)
								q[i] = Math.Log(p[i]);
							break;
						case '?':
							for (i = 0; i < len; i++)
								q[i] = ((int)(p[i] * unif()));
							break;
						case '|':
							for (i = 0; i < len; i++)
								q[i] = Math.Abs(p[i]);
							break;
						default:
							for (i = 0; i < len; i++)
								q[i] = 0.0;
							break;
					}
				}

			ni_release(arg);

			return r;
		}

		/// <summary>
		/// Applies f to each element; the result has the operand's shape.
		/// </summary>
		static ni_entity OpGeneric1(GenericUnaryOperator f, ni_entity arg)
		{
			ni_entity r = null;
			int len, i;
			double[] p, q;

			if (arg != null)
				if (arg.type == EntityType.Real)
				{
					r = ni_new_entity_same_shape_as_entity(arg);
					FailNIL(r);

					len = arg.n;
					p = arg.p;
					q = r.p;

					for (i = 0; i < len; i++)
						q[i] = f(p[i]);
				}

			ni_release(arg);

			return r;
		}

		/// <summary>
		/// A monadic ':' of n gives 0 1 ... n-1 as a vector, with n truncated to int; 0 gives an
		/// empty result.
		/// </summary>
		static ni_entity OpIota(ni_entity arg)
		{
			ni_entity r = null;
			int len, i;

			if (arg != null)
				if (arg.type == EntityType.Real && arg.n == 1)
				{
					len = (int)arg.p[0];
					r = ni_new_entity_from_length(EntityType.Real, len);
					FailNIL(r);
					if (len == 1)
					{
						r.rank = 1;
						r.shape = new int[1];
						FailNIL(r.shape);

						r.shape[0] = 1;
					}
					for (i = 0; i < len; i++)
						r.p[i] = i;
				}

			ni_release(arg);

			return r;
		}

		static t_ni_varible_link ni_variable_list = null;

		/// <summary>
		/// Temporary entities never match, so only workspace variables are found by name.
		/// </summary>
		static bool name_match(ni_entity p, string name)
		{
			if (p.temporary)
				return false;
			return streq(p.name, name);
		}

		/// <summary>
		/// Resolves a leaf token to an entity. A number token starts a run: it and the number
		/// tokens directly after it form one vector, a single number a rank 0 scalar. A name is
		/// looked up in the workspace; with canCreate a missing name is added as an empty Real
		/// variable, which is how the target of a first assignment comes into being.
		/// </summary>
		static ni_entity Lookup(ni_token head, bool canCreate)
		{
			ni_entity r = null;
			t_ni_varible_link search;

			if (head == null)
				return null;

			if (head.type == TokenType.k_ni_token_number)
			{
				// A literal cannot be an assignment target; returning null sends the '=' branch of
				// ni_evaluate_tree on to ordinary evaluation of its left side.
				if (canCreate)
					return r;
				int len;
				int i;
				double[] p;

				len = 0;
				ni_token t;
				t = head;

				while (true)
				{
					len++;
					if (t.right == null)
						break;
					if (t.right.type != TokenType.k_ni_token_number)
						break;

					t = t.right;
				}

				// A single number starts from a 1.0 placeholder that the loop below overwrites
				// with the token's value.
				if (len > 1)
					r = ni_new_entity_from_length(EntityType.Real, len);
				else
					r = ni_new_entity_from_double(1.0);

				FailNIL(r);

				p = r.p;
				t = head;
				i = 0;
				while (true)
				{
					p[i++] = t.value;
					if (t.right == null)
						break;
					if (t.right.type != TokenType.k_ni_token_number)
						break;

					t = t.right;
				}

				return r;
			}

			if (head.type != TokenType.k_ni_token_variable)
				return null;

			if (!canCreate)
			{
				// On reads, e, E, pi and Pi are matched before the workspace, so they yield the
				// constants as new named workspace entries.
				if (streq(head.s, "E") || streq(head.s, "e"))
				{
					double x = Math.Exp(1.0);

					r = ni_new_entity_from_double(x);
					FailNIL(r);
					ni_entity_set_name(r, head.s);
					ni_add_variable(r);

					return r;
				}
			}

			if (!canCreate)
			{
				if (streq(head.s, "pi") || streq(head.s, "Pi"))
				{
					// 2 asin 1 equals π.
					double x = 2.0 * Math.Asin(1.0);

					r = ni_new_entity_from_double(x);
					FailNIL(r);
					ni_entity_set_name(r, head.s);
					ni_add_variable(r);

					return r;
				}
			}

			if (ni_variable_list != null)
			{
				for (search = ni_variable_list; search != null; search = search.next)
				{
					if (name_match(search.e, head.s))
						break;
				}

				if (search != null)
					r = search.e;
				else
					r = null;
			}

			if (r == null)
			{
				if (canCreate)
				{
					r = ni_new_entity_from_length(EntityType.Real, 0);
					FailNIL(r);
					ni_entity_set_name(r, head.s);
					ni_add_variable(r);
				}
			}

			return r;
		}

		/// <summary>
		/// Prepends e, so a later variable with the same name is found first, and marks it
		/// non-temporary so ni_release stops freeing it.
		/// </summary>
		public static void ni_add_variable(ni_entity e)
		{
			t_ni_varible_link i;

			i = new t_ni_varible_link();
			FailNIL(i);
			i.e = e;
			i.next = ni_variable_list;
			ni_variable_list = i;

			e.temporary = false;
		}

		/// <summary>
		/// Unlinks every entry, after which Lookup finds no variables and creates them afresh.
		/// </summary>
		public static void ni_clear_workspace()
		{
			t_ni_varible_link i, j;

			for (i = ni_variable_list; i != null; i = j)
			{
				j = i.next;
				free(i);
			}
			ni_variable_list = null;
		}

		/// <summary>
		/// The ownership rule for operands: intermediates are temporary and freed once consumed,
		/// while workspace variables are not freed here, so they survive being used as operands.
		/// </summary>
		public static void ni_release(ni_entity e)
		{
			if (e != null)
			{
				if (e.temporary == true)
					ni_free_entity(e);
			}
		}

		/// <summary>
		/// Set by the '=' and op= branches of ni_evaluate_tree and cleared on each entry to it,
		/// recursive ones included, so it reflects the most recent evaluation step; ni_evaluate
		/// copies it into assigned after each statement.
		/// </summary>
		static bool resultAssigned = false;

		/// <summary>
		/// A leaf goes to Lookup, a node without a left operand is a monadic operator or function
		/// applied to its right subtree, and any other node is dyadic. The right operand is
		/// evaluated before the left one, and operands are made direct before use except where an
		/// assignment must write through a view.
		/// </summary>
		public static ni_entity ni_evaluate_tree(ni_token head)
		{
			resultAssigned = false;

			string s = head.s;
			ni_entity l, rl, ol;

			if (!head.is_tree)
				return Lookup(head, false);

			if (head.left == null)
			{
				if (head.right == null)
				{
					// An operator with no operands: '?' yields one random number in [0, 1), the
					// others give null.
					if (s.Length == 1)
					{
						char c = s[0];
						switch(c)
						{
							case '#':
								return null;
							case '_':
								return null;
							case '?':
								return ni_new_entity_from_double(unif());
						}
					}
					return null;
				}

				rl = ni_evaluate_tree(head.right);

				if (rl == null)
					return null;

				// A subscripted operand arrives as a view of a variable; copying it out lets the
				// routines below read the selected elements as p[0..n-1].
				ni_entity_make_direct(rl);

				if (s.Length == 1)
				{
					char c = s[0];
					switch(c)
					{
						// Monadic + returns its operand unchanged.
						case '+':
							return rl;
						case '-':
						case '*':
						case '/':
						case '!':
						case '^':
						case '|':
						case '?':
							return OpPrimitive1(s[0], rl);

						case ',':
							return OpComma(null, rl);
					}
				}

				// Function names come from known_functions and are applied element by element,
				// with the result shaped like the operand.
				if (streq(s, "sqrt"))
					return OpGeneric1(p_sqrt, rl);
				else if (streq(s, "j0"))
					return OpGeneric1(j0, rl);
				else if (streq(s, "sin"))
					return OpGeneric1(p_sin, rl);
				else if (streq(s, "cos"))
					return OpGeneric1(p_cos, rl);
				else if (streq(s, "tan"))
					return OpGeneric1(p_tan, rl);
				else if (streq(s, "log"))
					return OpGeneric1(p_log, rl);
				else if (streq(s, "log10"))
					return OpGeneric1(p_log10, rl);
				else if (streq(s, "exp"))
					return OpGeneric1(p_exp, rl);
				else if (streq(s, "abs"))
					return OpGeneric1(p_fabs, rl);
				else if (streq(s, "acos"))
					return OpGeneric1(p_acos, rl);
				else if (streq(s, "asin"))
					return OpGeneric1(p_asin, rl);
				else if (streq(s, "atan"))
					return OpGeneric1(p_atan, rl);
				else if (streq(s, "cosh"))
					return OpGeneric1(p_cosh, rl);
				else if (streq(s, "sinh"))
					return OpGeneric1(p_sinh, rl);
				else if (streq(s, "tanh"))
					return OpGeneric1(p_tanh, rl);
				else if (streq(s, "acosh"))
					return OpGeneric1(p_acosh, rl);
				else if (streq(s, "asinh"))
					return OpGeneric1(p_asinh, rl);
				else if (streq(s, "atanh"))
					return OpGeneric1(p_atanh, rl);
				else if (streq(s, "floor"))
					return OpGeneric1(p_floor, rl);
				else if (streq(s, "erf"))
					return OpGeneric1(p_erf, rl);
				else if (streq(s, "erfc"))
					return OpGeneric1(p_erfc, rl);
				else if (streq(s, "ceil"))
					return OpGeneric1(p_ceil, rl);
				else if (streq(s, "randn"))
					return OpGeneric1(randnsigma, rl);
				else if (streq(s, ":"))
					return OpIota(rl);
				else if (streq(s, "integrate"))
					return OpIntegrate(null, rl);
				else if (streq(s, "size"))
					return OpSize(null, rl);
				else if (streq(s, "grup"))
					return OpGrade(rl, false);
				else if (streq(s, "grdn"))
					return OpGrade(rl, true);

				else if (streq(s, "+reduce"))
					return PrimitiveReduce('+', rl);
				else if (streq(s, "-reduce"))
					return PrimitiveReduce('-', rl);
				else if (streq(s, "*reduce"))
					return PrimitiveReduce('*', rl);
				else if (streq(s, "/reduce"))
					return PrimitiveReduce('/', rl);
				else if (streq(s, "+scan"))
					return PrimitiveScan('+', rl);
				else if (streq(s, "-scan"))
					return PrimitiveScan('-', rl);
				else if (streq(s, "*scan"))
					return PrimitiveScan('*', rl);
				else if (streq(s, "/scan"))
					return PrimitiveScan('/', rl);

				// A name or operator with no monadic meaning releases its operand and yields null.
				ni_release(rl);

				return null;
			}

			if (head.right == null)
				return null;

			rl = ni_evaluate_tree(head.right);
			if (rl == null)
				return null;

			ni_entity_make_direct(rl);

			if (s.Length == 1)
			{
				char c = s[0];
				switch(c)
				{
					case '=':
						// Lookup with canCreate turns a new name into a variable; a subscripted
						// target such as a[1] is not a plain name, so it is evaluated into a view
						// of a and OpAssign writes through that view.
						l = Lookup(head.left, true);
						if (l == null)
							l = ni_evaluate_tree(head.left);

						if (l == null)
						{
							ni_release(rl);
							return null;
						}

						resultAssigned = true;

						return OpAssign(l, rl);
				}
			}

			ol = ni_evaluate_tree(head.left);

			if (ol == null)
			{
				ni_release(rl);
				return null;
			}

			// op= passes ol without making it direct, so an update such as a[1] += 2 changes a
			// itself.
			if (s.Length == 2)
			{
				if (s[1] == '=')
				{
					string pot1 = "+-*/";

					if (pot1.Contains(s[0].ToString()))
					{
						resultAssigned = true;
						return OpAssignOp(ol, rl, s[0]);
					}
				}
			}

			ni_entity_make_direct(ol);

			if (s.Length == 1)
			{
				char c = s[0];
				switch(c)
				{
					case '+':
					case '-':
					case '*':
					case '/':
					case '<':
					case '>':
					case '^':
					case '|':
						// '<' and '>' compare and give 1.0 or 0.0, '|' is the residue and '^' the
						// power.
						return OpPrimitive2(s[0], ol, rl);
					case '?':
						return OpDeal(ol, rl);
					case ',':
						return OpComma(ol, rl);
					case '[':
						return OpSubscript(ol, rl);
					case '%':
						return OpGeneric2(p_fmod, ol, rl);
				}
			}

			// Three-character tokens such as +.* are inner products; their outer characters select
			// the folding and combining operations.
			if (3 == head.s.Length && '.' == head.s[1])
				return OpInner(head.s[0], head.s[2], ol, rl);
			else if (streq(head.s, "integrate"))
				return OpIntegrate(ol, rl);
			else if (streq(head.s, "size"))
				return OpSize(ol, rl);
			else if (streq(head.s, "take"))
				return OpTake(ol, rl);
			else if (streq(head.s, "<="))
				return OpPrimitive2('L', ol, rl);
			else if (streq(head.s, ">="))
				return OpPrimitive2('G', ol, rl);
			else if (streq(head.s, "=="))
				return OpPrimitive2('=', ol, rl);
			else if (streq(head.s, "mod"))
				return OpGeneric2(p_fmod, ol, rl);
			else if (streq(head.s, "min"))
				return OpGeneric2(min, ol, rl);
			else if (streq(head.s, "max"))
				return OpGeneric2(max, ol, rl);
			else if (streq(head.s, "atan"))
				return OpGeneric2(p_atan2, rl, ol);
			else if (streq(head.s, "exp"))
				return OpPrimitive2('^', ol, rl);
			else if (streq(head.s, "log"))
				return OpPrimitive2('V', ol, rl);
			else if (streq(head.s, "fft"))
				return OpFFT(ol, rl);
			else if (streq(head.s, "select"))
				return OpSelect(ol, rl);

			// An unknown dyadic name releases both operands and yields null.
			ni_release(ol);
			ni_release(rl);

			return null;
		}

		static double j0(double x)
		{
			return SpecialFunction.j0(x);
		}

		static double erf(double x)
		{
			return SpecialFunction.erf(x);
		}

		static double erfc(double x)
		{
			return SpecialFunction.erfc(x);
		}

		static double randnsigma(double sigma)
		{
			return 0.0;
		}

		/// <summary>
		/// With a NaN operand min returns y and max returns x, because every comparison with NaN is
		/// false.
		/// </summary>
		static double min(double x, double y)
		{
			return (x < y) ? x : y;
		}

		static double max(double x, double y)
		{
			return (x < y) ? y : x;
		}

		/// <summary>
		/// Uses acosh z = 2 ln(√((z+1)/2) + √((z-1)/2)); z = 1 gives 2 ln 1 = 0, and z below 1
		/// gives NaN from the square root.
		/// </summary>
		static double acosh(double z)
		{
			return 2.0 * Math.Log(Math.Sqrt((z + 1.0) / 2.0) + Math.Sqrt((z - 1.0) / 2.0));
		}

		/// <summary>
		/// Uses asinh z = ln(z + √(z²+1)); z = 0 gives ln 1 = 0.
		/// </summary>
		static double asinh(double z)
		{
			return Math.Log(z + Math.Sqrt(z * z + 1.0));
		}

		/// <summary>
		/// Half the log of (1+z)/(1-z): 0.5 gives ln 3 / 2 ≈ 0.549, 1 gives positive infinity and
		/// -1 negative infinity.
		/// </summary>
		static double atanh(double z)
		{
			return Math.Log((1.0 + z) / (1.0 - z)) / 2.0;
		}

		/// <summary>
		/// Created on first use with the default seed and then shared by the bare '?', the monadic
		/// '?' and deal.
		/// </summary>
		static System.Random randomGenerator;

		// Return a uniform random value.
		static double unif()
		{
			// NextDouble returns values in [0, 1), never 1, which keeps the index in OpDeal and
			// the roll in OpPrimitive1 below their upper bound.
			if (randomGenerator == null)
				randomGenerator = new Random();

			return randomGenerator.NextDouble();
		}

		public static void free(object t)
		{

		}

		/// <summary>
		/// IsNumeric function used in lieu of the VB.NET IsNumeric() wrapper.
		/// </summary>
		public static bool IsNumeric(object Expression)
		{
			bool _isNum;
			double retNum;

			_isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any,
			System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
			return _isNum;
		}

		/// <summary>
		/// The pattern matches any character outside A–Z and a–z, so only ASCII letters pass; an
		/// accented letter fails.
		/// </summary>
		private static bool IsAlpha(string strToCheck)
		{
			Regex objAlphaPattern = new Regex("[^a-zA-Z]");
			return !objAlphaPattern.IsMatch(strToCheck);
		}

		private static bool IsAlphaNumeric(string strToCheck)
		{
			Regex objAlphaNumericPattern = new Regex("[^a-zA-Z0-9]");
			return !objAlphaNumericPattern.IsMatch(strToCheck);
		}

		// Debugging methods.

		public static void ReportTest(string statement)
		{
			ni_entity rl = null;
			double result;
			bool b;
			string str;
			rl = ni_evaluate(statement, out b, out str);

			if (rl != null && rl.n > 0)
			{
				result = rl.p[0];
				MessageBox.Show(statement + " = " + result.ToString(), "Ni result", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
				MessageBox.Show("Ni test failed", "Fail", MessageBoxButtons.OK, MessageBoxIcon.Information);

		}

		// Test statements

		public static void Test()
		{
		}
	}
}
