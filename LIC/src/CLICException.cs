/*
 * Exception type the license classes throw for validation and transform failures, carrying only a
 * message.
 */
using System;

namespace LIC{
	public class CLICException : Exception{
		public CLICException(string inStd) : base(inStd){
		}
	}
}
