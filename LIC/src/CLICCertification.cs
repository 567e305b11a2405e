/*
 * Verifies a 20-character license key by running the key-creation transform backwards. It
 * uppercases the key in place and checks that it has 20 characters of 0–9 or A–Z. It then undoes
 * the scrambling to get the raw digit form, reads the 12-digit serial out of it, rebuilds the raw
 * form from that serial and compares the two. The caller's array is changed in place and ends up
 * holding the raw form. Product and order numbers are stored once the serial is read, even if the
 * final comparison fails, and any exception along the way makes the result false.
 */
using System;

namespace LIC{
	public class CLICCertification : CLICTransrateBase{
		private const int LICKEY_NUM_MAX  = 20;
		private const int SERIAL_NUM_MAX  = 12;
		/// <summary>
		/// Set by certificateLIC from the first three digits of the zero-padded serial; stays 0
		/// until a call gets that far.
		/// </summary>
		private int mProductNum;
		/// <summary>
		/// Set from digits 4 to 12 of the zero-padded serial.
		/// </summary>
		private long mOrderNum;
		
		public int getProductNum(){
			return mProductNum;
		}
		
		public long getOrderNum(){
			return mOrderNum;
		}
		
		/**
		 * LICKEYから正当性を確認する
		 */
		public bool certificateLIC(char[] inLICKey){
			
			// Any exception is caught below and becomes false, whether it comes from the length or
			// character check, from int.Parse on a non-digit during the inverse transform, or from
			// parsing the serial.
			try{
				
				// 受けとったLICKEYを大文字に変換する
				convertSmallToBig(inLICKey);
				// 大文字のLICKEYの正当性を確認する
				isLICKeyTrue(inLICKey);
				
				// LICKEYからシリアルを生成するためにワシントを展開する
				transrateLICToRowLIC(inLICKey);
				// ワシントNに含まれているシリアルを抽出する。
				long serial = abstSerialFromRowLIC(inLICKey);
				// シリアル分解
				
				string serialToString = null;
				// Left-pads the serial to 12 digits; e.g. 12345678901 becomes "012345678901",
				// giving product 12 and order 345678901 below.
				for(int i = 0;i < SERIAL_NUM_MAX - serial.ToString().Length;i++){
					serialToString += "0";
				}
				serialToString += serial.ToString();
				
				mProductNum = int.Parse(serialToString.Substring(0,3));
				mOrderNum   = long.Parse(serialToString.Substring(3,9));

				// シリアルの正当性を確認する
				if(!isTrueSerial(serial)) return false;
				// inLICKey now holds the raw form, because transrateLICToRowLIC edited the same
				// array, so this matches only if the check digits rebuilt from the serial equal
				// the ones carried in the key.
				string keyToString    = new string(inLICKey);
				string serialToLICKey = new string(translateSerialToRowLIC(serial));
				if(keyToString == serialToLICKey){
					return true;
				}else{
					return false;
				}
				
			}catch(Exception ex){
				return false;
			}
		}
		/**
		 * シリアルの正当性を確認する
		 */
		private bool isTrueSerial(long inSerialNum){
			// Accepts 0 through 10^12 inclusive.
			if(inSerialNum >= 0 && inSerialNum <= 1000000000000){
				return true;
			}else{
				return false;
			}
		}

		/**
		 * LICからシリアル部分を取り出す
		 */
		private long abstSerialFromRowLIC(char[] inRowLIC){
			// Reads the 12 serial digits in the same position order that translateSerialToRowLIC
			// writes them; long.Parse throws if any of these positions is not a digit, which
			// certificateLIC turns into false.
			string serial = null;

			serial += inRowLIC[11];
			serial += inRowLIC[10];
			serial += inRowLIC[5];
			serial += inRowLIC[6];
			serial += inRowLIC[7];
			serial += inRowLIC[13];
			serial += inRowLIC[14];
			serial += inRowLIC[15];
			serial += inRowLIC[9];
			serial += inRowLIC[3];
			serial += inRowLIC[2];
			serial += inRowLIC[17];
			
			return long.Parse(serial);
		}
		/**
		 * ライセンスキーからLICを抽出する
		 */
		private char[] transrateLICToRowLIC(char[] inLICKey){
			try{
				// licKey is the caller's array, not a copy, so every step below edits inLICKey.
				char[] licKey = inLICKey;
				
				//　アルゴリズムに沿って演算する
				shiftOperator(licKey,0 ,19,-10);
				subs_block(licKey,4,mKEYList[0]);
				shiftOperator(licKey,0 ,15 ,-int.Parse(licKey[17].ToString()));
				shiftOperator(licKey,12 ,15 ,-int.Parse(licKey[19].ToString()));
				shiftOperator(licKey,8,11,-int.Parse(licKey[18].ToString()));
				shiftOperator(licKey,4 ,7 ,-int.Parse(licKey[17].ToString()));
				shiftOperator(licKey,0 ,3 ,-int.Parse(licKey[16].ToString()));
				
				subs_block(licKey,3,mKEYList[int.Parse(licKey[19].ToString())]);
				subs_block(licKey,2,mKEYList[int.Parse(licKey[18].ToString())]);
				subs_block(licKey,1,mKEYList[int.Parse(licKey[16].ToString())]);
				subs_block(licKey,0,mKEYList[int.Parse(licKey[16].ToString())]);
				shiftOperator(licKey,0 ,15 ,-int.Parse(licKey[19].ToString()));
				shiftOperator(licKey,0 ,3 ,-int.Parse(licKey[18].ToString()));
				subs_block(licKey,0,mKEYList[int.Parse(licKey[16].ToString())]);
				subs_block(licKey,3,mKEYList[int.Parse(licKey[0].ToString())]);
				subs_block(licKey,2,mKEYList[int.Parse(licKey[2].ToString())]);
				subs_block(licKey,2,mKEYList[int.Parse(licKey[3].ToString())]);
				subs_block(licKey,1,mKEYList[int.Parse(licKey[1].ToString())]);
				shiftOperator(licKey,4,11,-int.Parse(licKey[0].ToString()));
				subs_block(licKey,1,mKEYList[int.Parse(licKey[2].ToString())]);
				subs_block(licKey,1,mKEYList[int.Parse(licKey[1].ToString())]);
				shiftOperator(licKey,8,11,-int.Parse(licKey[4].ToString()));
				subs_block(licKey,2,mKEYList[int.Parse(licKey[2].ToString())]);
				subs_block(licKey,2,mKEYList[int.Parse(licKey[4].ToString())]);
				shiftOperator(licKey,12 ,15 ,-int.Parse(licKey[8].ToString()));
				subs_block(licKey,3,mKEYList[int.Parse(licKey[2].ToString())]);
				subs_block(licKey,3,mKEYList[int.Parse(licKey[8].ToString())]);
				
				return licKey;
			}catch(Exception ex){
				throw new CLICException("THIS LICENSE IS BAD");
			}
		}
		/**
		 * LICKEYの正当性を確認する
		 */
		private bool isLICKeyTrue(char[] inLICKey){
			// Requires exactly 20 characters, each 0–9 or A–Z; lowercase letters were already
			// raised by convertSmallToBig, and any other character throws.
			string licKeyString = new string(inLICKey);
			// 正常な要素が引数入っているかどうか　
			if(licKeyString.Length != LICKEY_NUM_MAX)
				throw new CLICException("Input Length Is Wrong");
			for(int i = 0;i < licKeyString.Length;i++){
				if(('0' > licKeyString[i] || licKeyString[i] > '9') 
				   &&('A' > licKeyString[i] || licKeyString[i] > 'Z')){
					throw new CLICException("Using Wrong NUmber");
				}
			}
			return true;
		}
		/**
		 * 小文字を大文字に変換する
		 */
		private void convertSmallToBig(char[] inLICKey){
			// Raises a–z in place so that the lowercase letters createLIC emits are read back as
			// the same base-36 digits.
			for(int i = 0;i < inLICKey.Length;i++){
				if(inLICKey[i] >= 'a' && inLICKey[i] <= 'z'){
					inLICKey[i] = inLICKey[i].ToString().ToUpper()[0];
				}
			}
		}
	}
}
