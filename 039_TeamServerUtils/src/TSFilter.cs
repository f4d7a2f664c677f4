using System;
using System.Collections;

using TeamServer.Utils;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;

namespace TeamServer.Utils {    
    /// <summary>
    /// Helper class for generating filters that can be applied to read operations 
    /// </summary>
    public class TSFilter {
        public enum OperationsEnum {
            GreaterThan,
            LessThan,
            Equals,
            NotEquals,
            GreaterThanOrEquals,
            LessThanOrEquals,
            Like,
            NotLike,
            // The name the SDK (030) uses
            Equal = Equals
        }
        private Hashtable conditionsHash;
        /// <summary>
        /// Default constructor
        /// </summary>
        public TSFilter() {
            conditionsHash = new Hashtable();
        }
        /// <summary>
        /// Clears all conditions in this filter
        /// </summary>
        public void Clear() {
            conditionsHash.Clear();
        }
        /// <summary>
        /// Is any condition specified in this filter
        /// </summary>
        public bool IsEmpty {
            get {
                return conditionsHash.Keys.Count == 0;
            }
        }
        /// <summary>
        /// Set single filter condition
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="fieldName"></param>
        /// <param name="operation"></param>
        /// <param name="checkClause"></param>
        public void Set(int classID, string fieldName, OperationsEnum operation, Object checkClause) {
            Set(classID, fieldName, new OperationsEnum[] { operation }, new Object[] { checkClause });
        }
        /// <summary>
        /// Set single filter condition.
        /// Table alias & column name format: PS_ps_id, classID looked up by alias two first chars followed by '_'.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="operation"></param>
        /// <param name="checkClause"></param>
        public void Set(string fieldName, OperationsEnum operation, Object checkClause) {
            Set(fieldName, new OperationsEnum[] { operation }, new Object[] { checkClause });
        }
        private int checkFieldClass(int classID, string fieldName) {
            // Check field exists in given class
            ClassInfo ci = ClassFactory.GetClassInfo(classID);
            // The field is looked up on the class first, then on its base classes; the first base
            // class holding it supplies the class id stored in the filter.
            if (ci.ClassFields.Contains(fieldName))
            {
                return classID;
            }
            // Check field exists in class we derived from
            ClassCollection bcs = ci.BaseClasses;
            foreach (ClassInfo bci in bcs)
            {
                if (bci.ClassFields.Contains(fieldName))
                {
                    return bci.ClassID;
                }
            }
            throw new Exception("The field name does not belong to the class specified");
        }
        /// <summary>
        /// Set many conditions, using provided arrays
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="fieldName"></param>
        /// <param name="operations"></param>
        /// <param name="checkClauses"></param>
        public void Set(int classID, string fieldName, OperationsEnum[] operations, Object[] checkClauses) {
            if (checkClauses.Length != operations.Length) {
                throw new Exception("Condition array size does not match the size of Operation array.");
            }
            SQLFilterStruct con;
            // Make sure that given field exists in the class right there
            classID = checkFieldClass(classID, fieldName);

            con = default(SQLFilterStruct);
            con.ClassID = classID;
            con.ShortFieldName = fieldName;
            con.Conditions = new ArrayList();
            con.Operations = new ArrayList();
            for (int i = 0; i < operations.Length; i++) {
                con.Conditions.Add(checkClauses[i]);
                con.Operations.Add(conditionToString(operations[i]));
            }
            // Set replaces any earlier conditions on the same field, while Add appends to them.
            if (conditionsHash.ContainsKey(fieldName)) {
                conditionsHash.Remove(fieldName);
            }
            conditionsHash.Add(fieldName, con);
        }
        /// <summary>
        /// Set many conditions, using provided arrays.
        /// Table alias & column name format: PS_ps_id, classID looked up by alias two first chars followed by '_'.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="operations"></param>
        /// <param name="checkClauses"></param>
        public void Set(string fieldName, OperationsEnum[] operations, Object[] checkClauses) {
            string alias, colName;
            // With no alias prefix the field is resolved against class 1.
            int classID = 1; // Consumer class

            // Get class ID by alias if needed
            int index = fieldName.IndexOf("_");
            // Only the first underscore splits: "PS_ps_id" gives alias "PS" and column "ps_id". A
            // leading underscore (index 0) is not treated as an alias.
            if (index > 0)
            {
                alias = fieldName.Substring(0, index);
                colName = fieldName.Substring(index + 1, fieldName.Length - index - 1);
                ClassInfo ci = ClassFactory.GetClassInfoByAlias(alias);
                if (ci == null)
                {
                    throw new Exception(String.Format("Unable to find a class for given table alias '{0}'", alias));
                }
                else
                {
                    classID = ci.ClassID;
                }
            }
            else
            {
                colName = fieldName;
            }

            Set(classID, colName, operations, checkClauses);
        }
        /// <summary>
        /// Add new condition to the end of the set
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="fieldName"></param>
        /// <param name="operation"></param>
        /// <param name="checkClause"></param>
        public void Add(int classID, string fieldName, OperationsEnum operation, Object checkClause) {
            Add(classID, fieldName, new OperationsEnum[] { operation }, new Object[] { checkClause });
        }
        /// <summary>
        /// Add new condition to the end of the set.
        /// Table alias & column name format: PS_ps_id, classID looked up by alias two first chars followed by '_'.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="operation"></param>
        /// <param name="checkClause"></param>
        public void Add(string fieldName, OperationsEnum operation, Object checkClause) {
            Add(fieldName, new OperationsEnum[] { operation }, new Object[] { checkClause });
        }
        /// <summary>
        /// Add new conditions to the end of the set, using arrays provided.
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="fieldName"></param>
        /// <param name="operations"></param>
        /// <param name="checkClauses"></param>
        public void Add(int classID, string fieldName, OperationsEnum[] operations, Object[] checkClauses) {
            SQLFilterStruct con;
            if (checkClauses.Length != operations.Length) {
                throw new Exception("Condition array size does not match the size of Operation array.");
            }
            // Like Set, Add resolves the class id to the base class that holds the field.
            ClassInfo ci = ClassFactory.GetClassInfo(classID);
            if (ci != null && !ci.ClassFields.Contains(fieldName)) {
                foreach (ClassInfo bci in ci.BaseClasses) {
                    if (bci.ClassFields.Contains(fieldName)) {
                        classID = bci.ClassID;
                        break;
                    }
                }
            }
            if (!conditionsHash.ContainsKey(fieldName)) {
                con = default(SQLFilterStruct);
                con.ClassID = classID;
                con.ShortFieldName = fieldName;
                con.Conditions = new ArrayList();
                con.Operations = new ArrayList();
                conditionsHash.Add(fieldName, con);
            }
            else {
                // SQLFilterStruct is a struct, but its lists are references, so appending through
                // this copy updates the entry stored in the hash.
                con = (SQLFilterStruct)conditionsHash[fieldName];
            }
            for (int i = 0; i < operations.Length; i++) {
                con.Conditions.Add(checkClauses[i]);
                con.Operations.Add(conditionToString(operations[i]));
            }
        }
        /// <summary>
        /// Add new conditions to the end of the set, using arrays provided.
        /// Table alias & column name format: PS_ps_id, classID looked up by alias two first chars followed by '_'.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="operations"></param>
        /// <param name="checkClauses"></param>
        public void Add(string fieldName, OperationsEnum[] operations, Object[] checkClauses) {
            string alias, colName;
            int classID = 1; // Consumer class

            // Get class ID by alias if needed
            int index = fieldName.IndexOf("_");
            if (index > 0)
            {
                alias = fieldName.Substring(0, index);
                colName = fieldName.Substring(index + 1, fieldName.Length - index - 1);
                ClassInfo ci = ClassFactory.GetClassInfoByAlias(alias);
                if (ci == null)
                {
                    throw new Exception(String.Format("Unable to find a class for given table alias '{0}'", alias));
                }
                else
                {
                    classID = ci.ClassID;
                }
            }
            else
            {
                colName = fieldName;
            }

            Add(classID, colName, operations, checkClauses);
        }
        /// <summary>
        /// Add given filter array (if any) to this filter
        /// </summary>
        /// <param name="filters">filter array to add</param>
        public void Add(SQLFilterStruct[] filters) {
            if (filters == null)
            {
                return;
            }
            foreach (SQLFilterStruct fs in filters)
            {
                Add(fs);
            }
        }
        /// <summary>
        /// Adds conditions from given filter to this filter
        /// </summary>
        /// <param name="filter">condition to add</param>
        public void Add(SQLFilterStruct filter)
        {
            // Merging is keyed on FieldName, whereas Set and Add key on the short field name.
            if (!conditionsHash.ContainsKey(filter.FieldName))
            {
                conditionsHash.Add(filter.FieldName, filter);
            }
            else
            {
                // If there is a field covered, only add conditions
                SQLFilterStruct curPres = (SQLFilterStruct)conditionsHash[filter.FieldName];
                for (int i = 0; i < filter.Operations.Count; i++)
                {
                    curPres.Conditions.Add(filter.Conditions[i]);
                    curPres.Operations.Add(filter.Operations[i]);
                }
            }
        }
        /// <summary>
        /// Generates array of conditions that correspond to this filter
        /// </summary>
        /// <returns></returns>
        public SQLFilterStruct[] GenerateFilterArray() {
            SQLFilterStruct[] cons = new SQLFilterStruct[conditionsHash.Count];
            int i = 0;
            // Hashtable enumeration order is not defined, so the array order need not match the
            // order in which fields were added.
            foreach (SQLFilterStruct con in conditionsHash.Values) {
                cons[i++] = con;
            }
            return cons;
        }
        private string conditionToString(OperationsEnum operation) {
            string conditionString = null;
            switch (operation) {
                // Each operator comes with a "?" placeholder, so values travel as parameters
                // rather than in the SQL text; each value in Conditions matches the operator at
                // the same index in Operations.
                case OperationsEnum.Equals: conditionString = " = ? "; break;
                case OperationsEnum.NotEquals: conditionString = " <> ? "; break;
                case OperationsEnum.GreaterThan: conditionString = " > ? "; break;
                case OperationsEnum.GreaterThanOrEquals: conditionString = " >= ? "; break;
                case OperationsEnum.LessThan: conditionString = " < ? "; break;
                case OperationsEnum.LessThanOrEquals: conditionString = " <= ? "; break;
                case OperationsEnum.Like: conditionString = " LIKE ? "; break;
                case OperationsEnum.NotLike: conditionString = " NOT LIKE ? "; break;
            }
            return conditionString;
        }
    }
}
