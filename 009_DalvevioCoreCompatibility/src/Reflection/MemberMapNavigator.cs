/*
 * Resolves a slash-separated path against a serializable object's member map, stepping into nested
 * objects one segment at a time. Each segment names a member and may add an index selector,
 * written [#n], or a key selector, written [k], that picks one element from that member's
 * collection or dictionary. Navigate recurses over the segments and records the segments it has
 * passed so that errors can name the path reached. Selector failures are rethrown as argument or
 * key-not-found exceptions that carry that path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using JsonFx.Json;
using Dalvevio.Core.Compatibility.Functional;


namespace Dalvevio.Core.Compatibility.Reflection {
	/// <summary>
	/// The plain selector returns the member's value unchanged; subclasses pick an element out of
	/// it.
	/// </summary>
	internal class Selector {
		private readonly string mMemberName;
		public string MemberName { get { return mMemberName; } }
	
		public Selector(string memberName) {
			mMemberName = memberName;
		}
	
		public virtual object SelectMemberValue(object member, Type memberType) {
			return member;
		}
		
		public override string ToString() {
			return string.Format("<Member selector> {0}", MemberName);
		}
		
	}
	
	internal class IndexSelector : Selector {
		private readonly int mIndex;
		public int Index { get { return mIndex; }}
		
		public IndexSelector(string memberName, int index) : base(memberName) {
			mIndex = index;
		}
		
		public override string ToString() {
			return string.Format("<Index selector> {0}[#{1}]", MemberName, Index);
		}
		
		/// <summary>
		/// The enumerator is advanced Index + 1 times, so Index 2 moves it three times and returns
		/// the third element.
		/// </summary>
		public override object SelectMemberValue(object member, Type memberType) {
			IEnumerable memberAsEnumerable = member as IEnumerable;
			if(memberAsEnumerable == null) throw new InvalidOperationException("Member is not IEnumerable");
			
			var enumerator = memberAsEnumerable.GetEnumerator();
			enumerator.MoveNext();
			for(int i = 0; i < Index; i++) {
				enumerator.MoveNext();
			}
			return enumerator.Current;
		}
	}
	
	internal class KeySelector : Selector {
		private readonly string mKey;
		public string Key { get { return mKey; }}
		
		public KeySelector(string memberName, string key) : base(memberName) {
			mKey = key;
		}
				
		public override object SelectMemberValue(object member, Type memberType) {
			IDictionary memberAsDict = member as IDictionary;
			if(memberAsDict == null) throw new InvalidOperationException(string.Format("Member type {0} is not an IDictionary!", memberType.Name));
			
			// The key is converted to the dictionary's first generic argument type, so for a
			// dictionary keyed by int the text "5" is looked up as the int 5.
			var keyType = memberType.GetGenericArguments()[0];
			var realKey = CoercedKey(keyType);
			if(!memberAsDict.Contains(realKey)) {
				ThrowKeyNotFoundException(memberType);
			}
			return memberAsDict[realKey];
		}
		
		private void ThrowKeyNotFoundException(Type memberType) {
			var keyNotFoundException = new KeyNotFoundException(string.Format("Key {0} was not found in member of type {1}!", Key, memberType.Name));
			// Stored in Data so that InternalNavigate can rebuild the message with the key and the
			// travelled path.
			keyNotFoundException.Data["Key"] = Key;
			throw keyNotFoundException;
		}
		
		private object CoercedKey(Type keyType) {
			// If no converter accepts a string, the raw key text is used as is, which only matches
			// string keys.
			TypeConverter converter = TypeDescriptor.GetConverter(keyType);
			if(converter.CanConvertFrom(typeof(string))) {
				return converter.ConvertFrom(Key);
			}
			return Key;
		}
		
		public override string ToString() {
			return string.Format("<Key selector> {0}[{1}]", MemberName, Key);
		}
	}
	
	internal class MemberMapNavigator {
		private const char SEPARATOR = '/';
		
		private readonly IJsonSerializableObject mTarget;
		private readonly string mPath;
		/// <summary>
		/// Used only to build error messages; segments are added as navigation proceeds.
		/// </summary>
		private readonly IList<string> mTravelledPathSegments = new List<string>();
		
		public MemberMapNavigator(IJsonSerializableObject target, string path) {
			mTarget = target;
			mPath = path;
		}

		public object Navigate() {
			return InternalNavigate(mTarget, mPath);
		}

		/// <summary>
		/// For "a/b[#1]" the head "a" is resolved as a one-segment path on target, then "b[#1]" is
		/// resolved on the object it yields. Because heads go through the single-segment branch
		/// too, intermediate segments may carry selectors as well, as in "items[#0]/name".
		/// </summary>
		private object InternalNavigate(IJsonSerializableObject target, string subPath) {
			string[] pathSegements = subPath.Split(new char[] { SEPARATOR });
		
			if(pathSegements.Length > 1) {
				string headPathSegment = pathSegements.First();
				object head = InternalNavigate(target, headPathSegment);
				mTravelledPathSegments.Add(headPathSegment);
				var headAsJsonSerializableObject = head as IJsonSerializableObject;
				// The path can only continue through values that are themselves serializable
				// objects.
				if(headAsJsonSerializableObject == null) throw new ArgumentException(string.Format("Invalid path {0} on {1}", mPath, mTarget.GetType().Name));
				// The remaining segments are joined again with the separator and resolved on the
				// head's value.
				return InternalNavigate(headAsJsonSerializableObject, string.Join(SEPARATOR.ToString(), pathSegements.ButFirst().ToArray()));
			} else {
				var serializableMembers = target.GetMemberMap();
				var selector = ResolveSelector(subPath);
				// The check uses the selector's member name, so "list[#0]" looks up "list".
				if(!serializableMembers.ContainsKey(selector.MemberName)) throw new ArgumentException(string.Format("Member {0} not found on {1}", mPath, mTarget.GetType().Name));
				mTravelledPathSegments.Add(selector.MemberName);
				var member = serializableMembers[selector.MemberName];
				var memberValue = member.GetValue();
				// Selector failures are rethrown so that the message names the path travelled
				// instead of only the failing selector.
				try {
					return selector.SelectMemberValue(memberValue, member.MemberType);
				} catch(InvalidOperationException invalidSelectorException) {
					throw new ArgumentException(string.Format("Could not select value for member {0} using selector {1}!", TravelledPath, selector), invalidSelectorException);
				} catch(KeyNotFoundException keyNotFoundException) {
					throw new KeyNotFoundException(string.Format("Key {0} not available in path {1}", keyNotFoundException.Data["Key"], TravelledPath));
				}
			}
		}
		
		private string TravelledPath {
			get {
				return string.Join(SEPARATOR.ToString(), mTravelledPathSegments.ToArray());
			}
		}
		
		private static Selector ResolveSelector(string selectorString) {
			Selector resultSelector;
			// The index form is tried first because the key pattern would also match "m[#2]" and
			// treat "#2" as a key.
			if(TryResolveIndexSelector(selectorString, out resultSelector)) return resultSelector;
			if(TryResolveKeySelector(selectorString, out resultSelector)) return resultSelector;
			return new Selector(selectorString);
		}
		
		private static bool TryResolveKeySelector(string selectorString, out Selector keySelector) {
			keySelector = null;
			// Both groups are greedy, so "a[b][c]" yields member "a[b]" and key "c".
			var regex = new Regex(@"(?<memberName>.*)\[(?<key>.*)\]");
			var match = regex.Match(selectorString);
			
			if(match.Success) {
				string memberName = match.Groups["memberName"].Captures[0].ToString();
				string key = match.Groups["key"].Captures[0].ToString();
				keySelector = new KeySelector(memberName, key);
				return true;
			}
			return false;
		}
		
		private static bool TryResolveIndexSelector(string selector, out Selector indexSelector) {
			indexSelector = null;
			// The character class also admits curly braces, so a match such as "list[#{1}]"
			// reaches TryParse, fails it and throws.
			var regex = new Regex(@"(?<memberName>.*)\[#(?<index>[{0-9}]+)\]");
			var match = regex.Match(selector);
			
			if(match.Success) {
				int indexResult;
				string indexString = match.Groups["index"].Captures[0].ToString();
				if(!int.TryParse(indexString, out indexResult)) throw new ArgumentException(string.Format("Index {0} is not an integer!", indexString));
				string memberName = match.Groups["memberName"].Captures[0].ToString();
				indexSelector = new IndexSelector(memberName, indexResult);
				return true;
			}
			return false;
		}
	}
}
