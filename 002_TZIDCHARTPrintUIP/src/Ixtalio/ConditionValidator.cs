/*
 * Evaluates C# statement text at run time and rewrites condition strings. GetExpressionValue wraps
 * the text in a fixed namespace and class template. ParseExpressionWithSourceValue parses it with
 * Roslyn into _RootSyntax and walks each method body through the recursive statement and
 * expression visitors. CompileMethod then swaps any _Lookup identifier nodes for literals,
 * compiles the tree's text with the CodeDom C# provider, and stores the results and the loaded
 * type in _Results and _Program, from which GetValue is invoked. EvaluateCondition works on its
 * own, substituting "true" or "false" for tokens found in ConditionHandleDictionary.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.Win32;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

public class ConditionValidator
{
    #region "Variables"

    /// <summary>
    /// Maps identifier nodes to the literal nodes that replace them in CompileMethod; the keys are
    /// located as nodes inside _RootSyntax when the replacement runs.
    /// </summary>
    Dictionary<IdentifierNameSyntax, LiteralExpressionSyntax> _Lookup = new Dictionary<IdentifierNameSyntax, LiteralExpressionSyntax>();

    #endregion

    #region "Public variables"

    /// <summary>
    /// XmlIgnore keeps this and the next three properties out of XML serialization; only
    /// ConditionHandleDictionary lacks the attribute.
    /// </summary>
    [XmlIgnore]
    public Type Program
    {
        get { return _Program; }
        set { _Program = value; }
    }

    [XmlIgnore]
    public CompilerResults Results
    {
        get { return _Results; }
        set { _Results = value; }
    }

    [XmlIgnore]
    public CompilationUnitSyntax RootSyntax
    {
        get { return _RootSyntax; }
        set { _RootSyntax = value; }
    }
    [XmlIgnore]
    public Dictionary<IdentifierNameSyntax, LiteralExpressionSyntax> Lookup
    {
        get { return _Lookup; }
        set { _Lookup = value; }
    }

    /// <summary>
    /// Token-to-bool table read by EvaluateCondition; keys use the default case-sensitive string
    /// comparer, so "Flag" and "flag" are separate entries, and setting it to null makes
    /// EvaluateCondition throw on its first lookup.
    /// </summary>
    public Dictionary<string, bool> ConditionHandleDictionary
    {
        get { return _ConditionHandleDictionary; }
        set { _ConditionHandleDictionary = value; }
    }

    #endregion
    #region "Constructors"
    /// <summary>
    /// Starts with an empty table so EvaluateCondition works before any entries are added, leaving
    /// every token unchanged.
    /// </summary>
    public ConditionValidator()
    {
        ConditionHandleDictionary = new Dictionary<string, bool>();
    }
    #endregion
    #region "Private variables"
    /// <summary>
    /// Set by CompileMethod only on a compile with no errors and no warnings.
    /// </summary>
    private Type _Program;
    /// <summary>
    /// Holds the last compile's results, including its error and warning list, which callers can
    /// read through Results after a null return.
    /// </summary>
    private CompilerResults _Results;
    /// <summary>
    /// Overwritten on every GetExpressionValue call; CompileMethod reads it, so parsing must happen
    /// first.
    /// </summary>
    private CompilationUnitSyntax _RootSyntax;
    private Dictionary<string, bool> _ConditionHandleDictionary;
    #endregion
    #region "Public Functions"
    /// <summary>
    /// Wraps expressionText as the body of "public static object GetValue()" inside class
    /// Ixtalio.ExpressionValidation, then compiles and runs it. The text must therefore be valid
    /// statements that return a value, for example "return 2 + 3;" gives a boxed 5. Returns null
    /// when compilation reports any error or warning, or when the method returns null.
    /// </summary>
    public object GetExpressionValue(string expressionText)
    {
        // Opens the namespace and class that CompileMethod later looks up as
        // "Ixtalio.ExpressionValidation"; classFormat supplies the two closing braces.
        string headFormat = @"
            using System;
            using System.Collections.Generic; 
            using System.Text;
            using System.Text.RegularExpressions;

            namespace Ixtalio
            {
                public class ExpressionValidation
                {
                   ";

        // expressionText is inserted verbatim, so its own braces and semicolons must balance
        // inside the method body.
        string expressionBodyFormat = "public static object GetValue() \n { \n " + expressionText + "\n }";

        string classFormat = "\n }\n }";

        // Order matters: header, then method, then closing braces, giving one complete compilation
        // unit.
        expressionBodyFormat = string.Format("{0}{1}{2}", headFormat, expressionBodyFormat, classFormat);

        return ParseExpressionWithSourceValue(expressionBodyFormat);
    }

    /// <summary>
    /// Splits on single spaces and rebuilds with a space after every token. Example: with {"A":
    /// true}, "A &amp;&amp; B" becomes "true &amp;&amp; B " with a trailing space; "A  B" yields an
    /// empty middle token and gives "true  B ".
    /// </summary>
    public string EvaluateCondition(string condition)
    {
        StringBuilder resultantCondition = new StringBuilder("");

        string[] tokenName = condition.Split(' ');
        for (int i = 0; i < tokenName.Length; i++)
        {
            if (_ConditionHandleDictionary.ContainsKey(tokenName[i]))
            {
                bool boolValue = _ConditionHandleDictionary[tokenName[i]];
                // bool.ToString gives "True"; lowering it produces the C# literal "true".
                resultantCondition.Append(boolValue.ToString().ToLower());
                resultantCondition.Append(" ");
            }
            else
            {
                resultantCondition.Append(tokenName[i]);
                resultantCondition.Append(" ");
            }
        }

        return resultantCondition.ToString();
    }
    #endregion
    #region "Private Functions"
    /// <summary>
    /// Assumes the template shape: the first root member is the namespace and its first member is
    /// the class, as GetExpressionValue builds it.
    /// </summary>
    private object ParseExpressionWithSourceValue(string expressionContent)
    {
        // Parse expression text to generate CSharpSyntaxTree
        var parsedSyntaxTree = CSharpSyntaxTree.ParseText(expressionContent);

        // Generate syntax tree root
        _RootSyntax = (CompilationUnitSyntax)parsedSyntaxTree.GetRoot();

        // Get body of the expression to process the syntax
        NamespaceDeclarationSyntax namespaceSyntax = (NamespaceDeclarationSyntax)_RootSyntax.Members[0];
        var classSyntax = (ClassDeclarationSyntax)namespaceSyntax.Members[0];
        foreach (var item in classSyntax.Members)
        {
            var method = (MethodDeclarationSyntax)item;
            if (method == null)
                continue;

            ParseStatementSyntax(method.Body);
        }

        // Must follow the walk above because CompileMethod reads _RootSyntax, which this method
        // has just set.
        bool compiled = CompileMethod();

        if (compiled)
        {
            // Looked up by name, so it finds the template's static GetValue; a null _Program also
            // yields null here.
            MethodInfo execMethod = _Program?.GetMethod("GetValue");
            if (execMethod == null)
            {
                return null;
            }
            // Static method, so no target instance and no arguments; value-type results arrive
            // boxed, and a null result fails the pattern and falls through to return null.
            if (execMethod.Invoke(null, null) is object v)
            {
                return v;
            }

        }
        return null;
    }

    /// <summary>
    /// Handles a single statement; blocks go to ParseCsharpStatements, and the two call each other
    /// recursively through nested bodies. Statement kinds not listed here are skipped.
    /// </summary>
    void ParseStatementSyntax(StatementSyntax statementSyntax)
    {
        if (statementSyntax is BlockSyntax)
        {
            var body = statementSyntax as BlockSyntax;
            ParseCsharpStatements(body.Statements);
        }
        else if (statementSyntax is BreakStatementSyntax)
        {
            return;
        }
        else if (statementSyntax is ContinueStatementSyntax)
        {
            return;
        }
        else if (statementSyntax is ReturnStatementSyntax)
        {
            var retSyntaxExp = statementSyntax as ReturnStatementSyntax;
            if (retSyntaxExp.Expression != null)
            {
                GetExpressionSyntax(retSyntaxExp.Expression);
            }
        }
        else if (statementSyntax is IfStatementSyntax)
        {
            var ifSyntax = statementSyntax as IfStatementSyntax;
            GetExpressionSyntax(ifSyntax.Condition);
            ParseStatementSyntax(ifSyntax.Statement);
            if (ifSyntax.Else != null)
            {
                ElseClauseSyntax elseClause = ifSyntax.Else;
                ParseStatementSyntax(elseClause.Statement);
            }
        }
        else if (statementSyntax is ExpressionStatementSyntax)
        {
            var exprSyntax = statementSyntax as ExpressionStatementSyntax;
            if (exprSyntax.Expression != null)
                GetExpressionSyntax(exprSyntax.Expression);
        }
        else
        {
        }
    }

    /// <summary>
    /// Visits each statement in a list, covering more kinds than ParseStatementSyntax, such as
    /// locals, loops and switches.
    /// </summary>
    void ParseCsharpStatements(SyntaxList<StatementSyntax> statements)
    {
        foreach (var statement in statements)
        {
            if (statement is LocalDeclarationStatementSyntax)
            {
                var declarationSyntax = statement as LocalDeclarationStatementSyntax;
                // Only declarators with an initializer carry an expression to visit, as in "int x
                // = 5;".
                foreach (var variable in declarationSyntax.Declaration.Variables)
                {
                    if (variable.Initializer != null)
                    {
                        if (variable.Initializer.Value != null)
                        {
                            GetExpressionSyntax(variable.Initializer.Value);
                        }
                    }
                }
            }
            else if (statement is ExpressionStatementSyntax)
            {
                var exprSyntax = statement as ExpressionStatementSyntax;
                GetExpressionSyntax(exprSyntax.Expression);
            }
            else if (statement is IfStatementSyntax)
            {
                var ifSyntax = statement as IfStatementSyntax;

                GetExpressionSyntax(ifSyntax.Condition);
                ParseStatementSyntax(ifSyntax.Statement);
                if (ifSyntax.Else != null)
                {
                    ElseClauseSyntax elseClause = ifSyntax.Else;
                    ParseStatementSyntax(elseClause.Statement);
                }
            }
            else if (statement is ForStatementSyntax)
            {
                var forSyntax = statement as ForStatementSyntax;
                if (forSyntax.Condition != null)
                {
                    GetExpressionSyntax(forSyntax.Condition);
                }
                // Incrementors are visited after the condition, e.g. "i++" reaches the identifier
                // i through the postfix branch.
                IncrementorsParse(forSyntax.Incrementors);
                if (forSyntax.Statement != null)
                {
                    ParseStatementSyntax(forSyntax.Statement);
                }


            }
            else if (statement is ReturnStatementSyntax)
            {
                var retSyntaxExp = statement as ReturnStatementSyntax;
                if (retSyntaxExp.Expression != null)
                {
                    GetExpressionSyntax(retSyntaxExp.Expression);
                }
            }
            else if (statement is WhileStatementSyntax)
            {
                var whileSyntax = statement as WhileStatementSyntax;
                GetExpressionSyntax(whileSyntax.Condition);
                ParseStatementSyntax(whileSyntax.Statement);
            }
            else if (statement is DoStatementSyntax)
            {
                var doStatementSyntax = statement as DoStatementSyntax;
                GetExpressionSyntax(doStatementSyntax.Condition);
                ParseStatementSyntax(doStatementSyntax.Statement);
            }
            else if (statement is SwitchStatementSyntax)
            {
                var switchStatement = statement as SwitchStatementSyntax;
                GetExpressionSyntax(switchStatement.Expression);
                foreach (var section in switchStatement.Sections)
                {
                    // Each switch section's statements are walked as their own list; case labels
                    // are not visited.
                    ParseCsharpStatements(section.Statements);
                }
            }
            else if (statement is BreakStatementSyntax)
            {
                continue;
            }
            else if (statement is BlockSyntax)
            {
                var body = statement as BlockSyntax;
                ParseCsharpStatements(body.Statements);
            }
            else if (statement is EmptyStatementSyntax)
            {
            }
            else if (statement is ForEachStatementSyntax)
            {
                // Only the collection expression is visited here; the loop body is not walked.
                var forEachSyntax = statement as ForEachStatementSyntax;
                GetExpressionSyntax(forEachSyntax.Expression);
            }
            else
            {

            }
        }
    }

    /// <summary>
    /// Recurses into child expressions; identifiers, literals, invocations, object creations and
    /// predefined types end the descent. Example: "(a + 1) * b" goes parenthesized, then binary,
    /// then reaches a, 1 and b.
    /// </summary>
    void GetExpressionSyntax(ExpressionSyntax exprSyntax)
    {
        if (exprSyntax is IdentifierNameSyntax)
        {
        }
        else if (exprSyntax is LiteralExpressionSyntax)
        {
        }
        else if (exprSyntax is BinaryExpressionSyntax)
        {
            var binarySyntax = exprSyntax as BinaryExpressionSyntax;
            GetExpressionSyntax(binarySyntax.Left);
            GetExpressionSyntax(binarySyntax.Right);
        }
        else if (exprSyntax is AssignmentExpressionSyntax)
        {
            var assignmentSyntax = exprSyntax as AssignmentExpressionSyntax;
            GetExpressionSyntax(assignmentSyntax.Left);
            GetExpressionSyntax(assignmentSyntax.Right);
        }
        else if (exprSyntax is InvocationExpressionSyntax)
        {
        }
        else if (exprSyntax is MemberAccessExpressionSyntax)
        {
            var member = exprSyntax as MemberAccessExpressionSyntax;
            GetExpressionSyntax(member.Expression);
        }
        else if (exprSyntax is ParenthesizedExpressionSyntax)
        {
            var paren = exprSyntax as ParenthesizedExpressionSyntax;
            GetExpressionSyntax(paren.Expression);
        }
        else if (exprSyntax is PostfixUnaryExpressionSyntax)
        {
            var unary = exprSyntax as PostfixUnaryExpressionSyntax;
            GetExpressionSyntax(unary.Operand);
        }
        else if (exprSyntax is PredefinedTypeSyntax)
        {
        }
        else if (exprSyntax is PrefixUnaryExpressionSyntax)
        {
            var preUnary = exprSyntax as PrefixUnaryExpressionSyntax;
            GetExpressionSyntax(preUnary.Operand);
        }
        else if (exprSyntax is ObjectCreationExpressionSyntax)
        {
        }
        else if (exprSyntax is InitializerExpressionSyntax)
        {
            var initializerSyntax = exprSyntax as InitializerExpressionSyntax;
            foreach (var exp in initializerSyntax.Expressions)
            {
                GetExpressionSyntax(exp);
            }
        }
        else if (exprSyntax is CastExpressionSyntax)
        {
            var castSyntax = exprSyntax as CastExpressionSyntax;
            GetExpressionSyntax(castSyntax.Expression);
        }
        else if (exprSyntax is ElementAccessExpressionSyntax)
        {
            var elementAccessSyntax = exprSyntax as ElementAccessExpressionSyntax;
            // Only the accessed expression is visited, not the index arguments.
            GetExpressionSyntax(elementAccessSyntax.Expression);
        }
        else if (exprSyntax is ArrayCreationExpressionSyntax)
        {
            var arrayCreationSyntax = exprSyntax as ArrayCreationExpressionSyntax;
            GetExpressionSyntax(arrayCreationSyntax.Initializer);
        }
        else if (exprSyntax is ConditionalExpressionSyntax)
        {
            var conditionalSyntax = exprSyntax as ConditionalExpressionSyntax;
            // Only the condition of "c ? x : y" is visited, not its two branches.
            GetExpressionSyntax(conditionalSyntax.Condition);
        }
        else
        {

        }
    }

    /// <summary>
    /// Visits each expression of a for-loop incrementor list in order.
    /// </summary>
    void IncrementorsParse(SeparatedSyntaxList<ExpressionSyntax> lstExpression)
    {
        foreach (var item in lstExpression)
        {
            GetExpressionSyntax(item);
        }
    }
    /// <summary>
    /// Returns true only when compilation yields no errors and no warnings, setting _Program to the
    /// compiled class type.
    /// </summary>
    bool CompileMethod()
    {
        // Replace identifier names with literal expressions
        var rootCompilationUnit = _RootSyntax.ReplaceNodes(_Lookup.Keys, (s, d) => _Lookup[s]);

        // Syntax trees are immutable, so ReplaceNodes above returned a new root and _RootSyntax
        // itself is unchanged; the provider is disposed when the method ends.
        using var provider = new Microsoft.CSharp.CSharpCodeProvider();
        var parameters = new CompilerParameters();

        // True - memory generation, false - external file generation
        parameters.GenerateInMemory = true;
        // True - exe file generation, false - dll file generation
        parameters.GenerateExecutable = false;
        // Add the necessary referenced assemblies
        parameters.ReferencedAssemblies.Add("System.dll");
        // References the running assembly so the compiled code can use its types.
        parameters.ReferencedAssemblies.Add(Assembly.GetExecutingAssembly().Location);
        parameters.ReferencedAssemblies.Add("Microsoft.CSharp.dll");
        parameters.ReferencedAssemblies.Add("System.Core.dll");

        // Compile the root compilation unit
        _Results = provider.CompileAssemblyFromSource(parameters, rootCompilationUnit.ToString());

        // Warnings count as failure too, so text that compiles but warns, such as an unused local,
        // returns false and GetExpressionValue returns null.
        if (!_Results.Errors.HasErrors && !_Results.Errors.HasWarnings)
        {
            // Successful Compilation 

            var assembly = _Results.CompiledAssembly;
            // The name must match the template's namespace and class, or GetType returns null and
            // the later GetMethod lookup yields null.
            _Program = assembly.GetType("Ixtalio.ExpressionValidation");
        }
        else
        {
            return false;
        }
        return true;
    }
    #endregion
}
