/*
 * Converts objects to and from XML by reflection over public properties. Each instance keeps one
 * XmlDocument, created with a declaration and an empty root element named after the type.
 * Serialize walks the object through AppendObject and its helpers, adding a child element per
 * read/write property, then saves the document. Deserialize loads a file into that same document,
 * and BindObject matches child elements to properties by name, choosing a handler by property type
 * in the same way. Because both directions share the one document, a second Serialize on an
 * instance adds a second copy under the root, so each operation needs a new instance.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Reflection;

namespace LANLALOR.EvmeLio.Skin
{
	/// <summary>
	/// シリアライザクラス
	/// </summary>
	public class LanlalorSerializer
	{


		// メンバー変数
		private XmlDocument _xmlDoc;

		// クラスのタイプ
		private Type _objectType;

		// XMLのルートエレメント名
		private string _rootName;


		// コンストラクタ
		public LanlalorSerializer(Type objectType, string rootName)
		{
			_objectType = objectType;

			_rootName = rootName;

			// _rootName must be set before this call, since CreateXmlDocument reads RootName to
			// name the root element.
			_xmlDoc = this.CreateXmlDocument();
		}

		/// <summary>
		/// シリアライズの際、XMLのルートエレメント名にクラス名を使用するコンストラクタ
		/// </summary>
		/// <param name="objectType">クラスのタイプ</param>
		public LanlalorSerializer(Type objectType) : this(objectType, objectType.Name)
		{

		}


		/// <summary>
		/// XMLのルートエレメント名を取得・設定する
		/// </summary>
		protected string RootName
		{
			get
			{
				return _rootName;
			}
			set
			{
				_rootName = value;
			}
		}

		/// <summary>
		/// ルートノードを取得する
		/// </summary>
		protected XmlNode RootNode
		{
			get
			{
				// A built document holds the declaration and then the root element, so LastChild
				// is the root. After Load this stays true as long as nothing follows the root
				// element in the file.
				return _xmlDoc.LastChild;
			}
		}


		/// <summary>
		/// 指定したXMLファイルからオブジェクトを作成する
		/// </summary>
		/// <param name="filePath">XMLファイル名</param>
		/// <returns></returns>
		public virtual object Deserialize(string filePath)
		{
			// The type needs a public parameterless constructor. Load replaces the whole document,
			// so the root name in the file need not match _rootName; only the names of its
			// children matter.
			object obj = Activator.CreateInstance(_objectType);
			_xmlDoc.Load(filePath);
			this.BindObject(obj, this.RootNode);
			return obj;
		}
		/// <summary>
		/// 指定したXMLファイルにオブジェクトを書き込む
		/// </summary>
		/// <param name="filePath">XMLファイル名</param>
		/// <param name="obj">オブジェクト</param>
		public virtual void Serialize(string filePath, object obj)
		{
			// Children are appended to whatever the root already holds, which is why each write
			// needs a fresh instance.
			this.AppendObject(obj, this.RootNode);
			_xmlDoc.Save(filePath);
		}

		/// <summary>
		/// XmlDocument オブジェクトを作成する
		/// </summary>
		protected XmlDocument CreateXmlDocument()
		{
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver set, Load fetches no external DTDs or entities.
			xmlDoc.XmlResolver = null;
			xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
			xmlDoc.AppendChild(xmlDoc.CreateElement(this.RootName));
			return xmlDoc;
		}

		/// <summary>
		/// ノードにオブジェクトを追加する（再帰処理）
		/// </summary>
		/// <param name="obj">オブジェクト</param>
		/// <param name="parentNode">XmlNode</param>
		protected void AppendObject(object obj, XmlNode parentNode)
		{
			// For a skin item this yields
			// <LanlalorMediaSkinItem><Name></Name><CtrlBackgroundImagePath>Default</CtrlBackgroundImagePath>…
			// with one element per public read/write property not marked XmlIgnore. The branch
			// order matters: arrays and lists are tested before the general class case. Enums and
			// primitives fall through to the text branch.
			PropertyInfo[] pis = obj.GetType().GetProperties();
			foreach(PropertyInfo pi in pis)
			{
				object[] att = pi.GetCustomAttributes(typeof(XmlIgnoreAttribute), true);
				if(att.Length <= 0)
				{
					if(pi.CanRead && pi.CanWrite)
					{
						XmlNode newNode = this.AppendElement(pi.Name, parentNode);
						if(pi.PropertyType.IsArray)
						{
							this.AppendArray(obj, pi, newNode);
						}
						else if(typeof(IList).IsAssignableFrom(pi.PropertyType))
						{
							this.AppendList(obj, pi, newNode);
						}
						else if(pi.PropertyType.IsValueType && pi.PropertyType.IsEnum==false && pi.PropertyType.IsPrimitive==false)
						{
							this.AppendValueType(obj, pi, newNode);
						}
						else if(pi.PropertyType.IsClass==true && pi.PropertyType != typeof(string))
						{
							this.AppendObject(pi.GetValue(obj, null), newNode);
						}
						else
						{
							// Strings, primitives and enums end up here. An enum is written by its
							// member name, which BindEnum reads back. A null value becomes an
							// empty element that the reader skips.
							this.AppendTextNode(Convert.ToString(pi.GetValue(obj, null)), newNode);
						}
					}
				}
			}
		}

		/// <summary>
		/// ノードに配列オブジェクトを追加する
		/// </summary>
		/// <param name="obj">オブジェクト</param>
		/// <param name="pi">PropertyInfo</param>
		/// <param name="parentNode">XmlNode</param>
		protected void AppendArray(object obj, PropertyInfo pi, XmlNode parentNode)
		{
			Array array = (Array)pi.GetValue(obj, null);
			// Element names come from each item's runtime type; for example, an int[] {5, 7} gives
			// <Int32>5</Int32><Int32>7</Int32>. BindArray ignores these names and uses the
			// declared element type.
			Type type = array.GetType().GetElementType();
			foreach(object o in array)
			{
				if(type.IsPrimitive || type==typeof(string))
				{
					this.AppendElement(o.GetType().Name, o.ToString(), parentNode);
				}
				else
				{
					XmlNode newNode = this.AppendElement(o.GetType().Name, parentNode);
					this.AppendObject(o, newNode);
				}
			}
		}

		/// <summary>
		/// ノードに配列リストオブジェクトを追加する
		/// </summary>
		/// <param name="obj">オブジェクト</param>
		/// <param name="pi">PropertyInfo</param>
		/// <param name="parentNode">XmlNode</param>
		protected void AppendList(object obj, PropertyInfo pi, XmlNode parentNode)
		{
			IList list = (IList)pi.GetValue(obj, null);
			foreach(object o in list)
			{
				// Items are named by full type name. For example, an ArrayList holding 3 and "a"
				// gives <System.Int32>3</System.Int32><System.String>a</System.String>, so
				// BindList can look the type up with Type.GetType and convert the text back.
				this.AppendElement(o.GetType().FullName, o.ToString(), parentNode);
			}
		}

		/// <summary>
		/// ノードに値型オブジェクトを追加する
		/// </summary>
		/// <param name="obj">オブジェクト</param>
		/// <param name="pi">PropertyInfo</param>
		/// <param name="parentNode">XmlNode</param>
		protected void AppendValueType(object obj, PropertyInfo pi, XmlNode parentNode)
		{
			object o = pi.GetValue(obj, null);
			// Each read/write property of the struct becomes a text child. A Point with X=1 and
			// Y=2 gives <X>1</X><Y>2</Y>; read-only ones such as IsEmpty are left out.
			PropertyInfo[] pis = o.GetType().GetProperties();
			foreach(PropertyInfo p in pis)
			{
				if(p.CanRead && p.CanWrite)
				{
					this.AppendElement( p.Name, p.GetValue(o, null).ToString(),parentNode);
				}
			}
		}

		/// <summary>
		/// ノードに要素を追加する
		/// </summary>
		/// <param name="name">要素名</param>
		protected XmlNode AppendElement(string name)
		{
			// The overloads without a parent node attach the new element to the root element.
			return this.AppendElement(name, this.RootNode);
		}

		/// <summary>
		/// ノードに要素を追加する
		/// </summary>
		/// <param name="name">要素名</param>
		/// <param name="parentNode">親要素ノード</param>
		protected XmlNode AppendElement(string name, XmlNode parentNode)
		{
			return parentNode.AppendChild(_xmlDoc.CreateElement(name));
		}

		/// <summary>
		/// ノードに要素と値を追加する
		/// </summary>
		/// <param name="name">要素名</param>
		/// <param name="val">値</param>
		protected XmlNode AppendElement(string name, string val)
		{
			return AppendElement(name, val, this.RootNode);
		}

		/// <summary>
		/// ノードに要素と値を追加する
		/// </summary>
		/// <param name="name">要素名</param>
		/// <param name="val">値</param>
		/// <param name="parentNode">親要素ノード</param>
		protected XmlNode AppendElement(string name, string val, XmlNode parentNode)
		{
			XmlNode node = this.AppendElement(name, parentNode);
			this.AppendTextNode(val, node);
			return node;
		}

		/// <summary>
		/// ノードに値を追加する
		/// </summary>
		/// <param name="val">値</param>
		/// <param name="parentNode">親ノード</param>
		protected void AppendTextNode(string val, XmlNode parentNode)
		{
			parentNode.AppendChild( _xmlDoc.CreateTextNode(val) );
		}

		/// <summary>
		/// オブジェクトにノードを追加する
		/// </summary>
		/// <param name="obj">オブジェクト</param>
		/// <param name="parentNode">ノード</param>
		protected void BindObject(object obj, XmlNode parentNode)
		{
			foreach(XmlNode childNode in parentNode.ChildNodes)
			{
				// Elements whose name matches no public property are ignored. XmlIgnore is not
				// checked here, only when writing.
				PropertyInfo pi = obj.GetType().GetProperty(childNode.Name);
				if(pi != null)
				{
					if(pi.CanRead && pi.CanWrite)
					{
						if(pi.PropertyType.IsArray)
						{
							this.BindArray(childNode, obj, pi);
						}
						else if(typeof(IList).IsAssignableFrom(pi.PropertyType))
						{
							this.BindList(childNode, obj, pi);
						}
						else if(pi.PropertyType.IsValueType && pi.PropertyType.IsEnum==false && pi.PropertyType.IsPrimitive==false)
						{
							this.BindValueType(childNode, obj, pi);
						}
						else if (pi.PropertyType.IsEnum)
						{
							// Enums are tested before the class case; an enum is not a class, so
							// without this branch it would fall through to BindPrimitive.
							this.BindEnum(childNode, obj, pi);
						}
						else if(pi.PropertyType.IsClass==true && pi.PropertyType != typeof(string))
						{
							this.BindClass(childNode, obj, pi);
						}
						else
						{
							this.BindPrimitive(childNode, obj, pi);
						}
					}
				}
			}
		}

		/// <summary>
		/// オブジェクトに配列ノードを追加する
		/// </summary>
		/// <param name="childNode">ノード</param>
		/// <param name="obj">オブジェクト</param>
		/// <param name="pi">PropertyInfo</param>
		protected void BindArray(XmlNode childNode, object obj, PropertyInfo pi)
		{
			Type elementType = pi.PropertyType.GetElementType();
			// The array is sized by the number of child nodes, so an empty element gives a
			// zero-length array rather than null.
			Array array = Array.CreateInstance(elementType, childNode.ChildNodes.Count);
			for(int i=0; i<childNode.ChildNodes.Count; i++)
			{
				// アイテムのノードを取得する
				XmlNode item = childNode.ChildNodes[i];
				object o;
				if(elementType.IsPrimitive || elementType==typeof(string))
				{
					// プリミティブの場合
					string val = this.GetTextNodeValue(item);
					// Text is converted with Convert.ChangeType; for example, "5" with Int32 gives
					// 5. An item with no text yields String.Empty, which converts to a string but
					// throws for numeric types.
					o = Convert.ChangeType(val, elementType);
				}
				else
				{
					// アイテムオブジェクトを作成する
					o = Activator.CreateInstance(elementType);
					this.BindObject(o, item);
				}
				// 配列に設定
				array.SetValue(o, i);
			}
			// オブジェクトに設定する
			pi.SetValue(obj, array, null);
		}

		/// <summary>
		/// オブジェクトに配列リストノードを追加する
		/// </summary>
		/// <param name="childNode">ノード</param>
		/// <param name="obj">オブジェクト</param>
		/// <param name="pi">PropertyInfo</param>
		protected void BindList(XmlNode childNode, object obj, PropertyInfo pi)
		{
			// The property always receives a new ArrayList, whatever IList type it declares.
			ArrayList list = new ArrayList();
			for(int i=0; i<childNode.ChildNodes.Count; i++)
			{
				// アイテムのノードを取得する
				XmlNode item = childNode.ChildNodes[i];
				string val = this.GetTextNodeValue(item);
				// Items with no text are dropped, so the list can end up shorter than the number
				// of elements.
				if(val != String.Empty)
				{
					object o = val;
					// Type.GetType with false returns null instead of throwing for a name it
					// cannot resolve; the item then stays a string.
					Type t = Type.GetType(item.Name, false);
					if(t != null)
					{
						o = Convert.ChangeType(val, t);
					}
					// 配列に設定
					list.Add(o);
				}
			}
			// オブジェクトに設定する
			pi.SetValue(obj, list, null);
		}

		/// <summary>
		/// オブジェクトに値型ノードを追加する
		/// </summary>
		/// <param name="childNode">ノード</param>
		/// <param name="obj">オブジェクト</param>
		/// <param name="pi">PropertyInfo</param>
		protected void BindValueType(XmlNode childNode, object obj, PropertyInfo pi)
		{
			// GetValue returns a boxed copy of the struct. BindObject sets properties on that box,
			// and SetValue writes it back; without that last step the changes would stay in the
			// copy.
			object val = pi.GetValue(obj, null);
			this.BindObject(val, childNode);
             pi.SetValue(obj, val, null );
		}

		/// <summary>
		/// オブジェクトに列挙型ノードを追加する
		/// </summary>
		/// <param name="childNode">ノード</param>
		/// <param name="obj">オブジェクト</param>
		/// <param name="pi">PropertyInfo</param>
		protected void BindEnum(XmlNode childNode, object obj, PropertyInfo pi)
		{
			string  val = this.GetTextNodeValue(childNode);
			// GetField finds the enum member named by the text, such as "Green". GetValue on that
			// static field returns the member's value, and the instance argument passed to it is
			// not used.
			FieldInfo info = pi.PropertyType.GetField(val);
			pi.SetValue(obj, Convert.ChangeType(info.GetValue(pi.GetValue(obj, null)),pi.PropertyType ) , null);		
		}

		/// <summary>
		/// オブジェクトにクラスノードを追加する
		/// </summary>
		/// <param name="childNode">ノード</param>
		/// <param name="obj">オブジェクト</param>
		/// <param name="pi">PropertyInfo</param>
		protected void BindClass(XmlNode childNode, object obj, PropertyInfo pi)
		{
			// A new instance replaces whatever the property held. The type therefore needs a
			// public parameterless constructor, and values set in the old instance are lost.
			object val = Activator.CreateInstance(pi.PropertyType);
			this.BindObject(val, childNode);
			pi.SetValue(obj, val, null);
		}

		/// <summary>
		/// オブジェクトに基本型ノードを追加する
		/// </summary>
		/// <param name="childNode">ノード</param>
		/// <param name="obj">オブジェクト</param>
		/// <param name="pi">PropertyInfo</param>
		protected void BindPrimitive(XmlNode childNode, object obj, PropertyInfo pi)
		{
			string val = this.GetTextNodeValue(childNode);
			// Empty or missing text leaves the property untouched, so initializer defaults
			// survive; for example, <Name></Name> keeps Name as String.Empty.
			if(val != String.Empty)
			{
				object o = Convert.ChangeType(val, pi.PropertyType );
				pi.SetValue(obj,o,null);
			}
		}

		/// <summary>
		/// XmlNode から値を取得する
		/// </summary>
		/// <param name="elementNode">ノード</param>
		/// <returns></returns>
		protected string GetTextNodeValue(XmlNode elementNode)
		{
			// Only a first child that is plain text counts. CDATA, a nested element or no child at
			// all gives String.Empty.
			if(elementNode.HasChildNodes && elementNode.FirstChild.NodeType==XmlNodeType.Text)
			{
				return elementNode.FirstChild.Value;
			}
			else
			{
				return String.Empty;
			}
		}
	}
}
