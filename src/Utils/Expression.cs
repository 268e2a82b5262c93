/*
 * Turns a formula string into tokens, reorders them from infix to postfix, and evaluates the
 * postfix list against a table of field values. Parse recognises {n} as a field variable, unsigned
 * integer or decimal literals, the four arithmetic operators and parentheses. InfixToPostfix
 * orders operators with a stack ranked by Precedence. evaluate walks the postfix tokens with a
 * value stack, reading variables from a Hashtable by field ID. An Expression must already hold
 * postfix tokens, given to the constructor or added through Tokens, because evaluate does no
 * reordering.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using FenneDor.Commons.Exceptions;
using FenneDor.Utils;
using FenneDor.Properties;


namespace FenneDor.Utils
{
    /// <summary>
    /// The conversion and evaluation code switch on TokenType and then cast to the matching
    /// subclass, so a token's type and class must agree.
    /// </summary>
    public class Token
    {
        private TokenType tokenType;

        public TokenType TokenType
        {
            get
            {
                return tokenType;
            }
        }

        public Token(TokenType tokenType)
        {
            this.tokenType = tokenType;
        }

        public override string ToString()
        {
            return "TokenType: " + tokenType;
        }
    }

    /// <summary>
    /// Parse stores a boxed int or double here, and evaluate's arithmetic handles only those two
    /// types.
    /// </summary>
    public class Constant : Token
    {
        private object value;

        public object Value
        {
            get
            {
                return value;
            }
        }

        public Constant(object value)
            : base(TokenType.Constant)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return base.ToString() + " Value: " + value.ToString();
        }
    }

    /// <summary>
    /// This is a field reference written {ID} in formula text and looked up by ID in the Hashtable
    /// when evaluated.
    /// </summary>
    public class Variable : Token
    {
        private int fid;

        public int FID
        {
            get
            {
                return fid;
            }
        }

        public Variable(int fid)
            : base(TokenType.Variable)
        {
            this.fid = fid;
        }

        public override string ToString()
        {
            return base.ToString() + " FID: " + fid;
        }
    }

    public class Operator : Token
    {
        private Operation operation;

        public Operation Operation
        {
            get
            {
                return operation;
            }
        }

        public Operator(Operation operation)
            : base(TokenType.Operator)
        {
            this.operation = operation;
        }

        public override string ToString()
        {
            return base.ToString() + " Operation: " + operation;
        }
    }

    public class Special : Token
    {
        char symbol;

        public Special(char symbol)
            : base(TokenType.Special)
        {
            this.symbol = symbol;
        }

        public char Symbol
        {
            get
            {
                return symbol;
            }
        }

        public override string ToString()
        {
            return base.ToString() + " Symbol: " + symbol;
        }
    }

    /// <summary>
    /// Ranks tokens for InfixToPostfix: 1 for + and -, 2 for * and /, 3 for '(' and -1 for
    /// everything else, including ')' and operands.
    /// </summary>
    public class Precedence
    {
        public static int precedence(Token token)
        {
            if (token.TokenType == TokenType.Operator)
            {
                switch (((Operator)token).Operation)
                {
                    case Operation.Addition:
                    case Operation.Subtraction:
                        return 1;
                    case Operation.Multiplication:
                    case Operation.Division:
                        return 2;
                }
            }

            if (token.TokenType == TokenType.Special)
            {
                if (((Special)token).Symbol == '(')
                {
                    return 3;
                }
            }

            return -1;
        }
    }


    public class MalformedExpressionException : Exception
    {
        public MalformedExpressionException(string message) : base(message) { }
        public MalformedExpressionException(string message, Exception innerException) : base(message, innerException) { }

    }
    public class Expression
    {

        /// <summary>
        /// The list passed to the second constructor is kept by reference, so later changes to it
        /// affect this expression.
        /// </summary>
        private List<Token> tokens;
        
        /// <summary>
        /// The stack is reused by every evaluate call and cleared at its start, so one instance
        /// evaluates one formula at a time.
        /// </summary>
        private Stack<object> evalStack;
        

        public List<Token> Tokens
        {
            get
            {
                return tokens;
            }
        }


        public Expression()
        {
            tokens = new List<Token>();
            evalStack = new Stack<object>();
        }

        public Expression(List<Token> postfixTokens)
        {
            tokens = postfixTokens;
            evalStack = new Stack<object>();
        }
        
        /// <summary>
        /// Scans left to right with one shared index. Characters other than braces, digits,
        /// operators and parentheses, such as spaces, are skipped. There is no unary minus: '-'
        /// always becomes subtraction. Any exception, such as an empty string indexed past its end
        /// or a non-numeric field ID, is printed and rethrown as MalformedExpressionException.
        /// </summary>
        public static List<Token> Parse(String exprStr)
        {
            List<Token> tokens = new List<Token>();
            char token;

            int ptr = 0;
            try
            {

                while (true)
                {
                    // read a token
                    token = exprStr[ptr];

                    // Everything up to the closing brace is parsed as the field ID, so '{204}'
                    // gives Variable 204; the shared increment later steps past the '}'.
                    if (token == '{')
                    {
                        StringBuilder temp = new StringBuilder();
                        ptr++;
                        while (ptr < exprStr.Length && (token = exprStr[ptr]) != '}')
                        {
                            temp.Append(token);
                            ptr++;
                        }

                        tokens.Add(new Variable(int.Parse(temp.ToString())));
                    }
                    
                    // if number
                    else if (char.IsDigit(token))
                    {
                        // The integer part is read first. A following '.' makes the literal a
                        // double parsed with the invariant culture, otherwise it is an int, so
                        // '12.5' gives 12.5 as a double and '12' gives int 12.
                        StringBuilder temp = new StringBuilder();

                        while (ptr < exprStr.Length)
                        {
                            token = exprStr[ptr];
                            if (char.IsDigit(token))
                            {
                                temp.Append(token);
                            }
                            else
                            {
                                break;
                            }

                            ptr++;
                        }

                        if (ptr < exprStr.Length && token == '.')
                        {
                            temp.Append(token);

                            ptr++;
                            while (ptr < exprStr.Length)
                            {
                                token = exprStr[ptr];
                                if (char.IsDigit(token))
                                {
                                    temp.Append(token);
                                }
                                else
                                {
                                    break;
                                }

                                ptr++;
                            }

                            tokens.Add(new Constant(double.Parse(temp.ToString(), System.Globalization.CultureInfo.InvariantCulture)));

                        }
                        else
                        {
                            tokens.Add(new Constant(int.Parse(temp.ToString())));
                        }

                        // The scan stopped on the first non-digit, which the shared increment
                        // would otherwise skip. In '12+3' the scan ends at '+' (index 2), steps
                        // back to 1, and the increment returns to 2 so '+' is read next.
                        ptr--;
                    }
                    else if (token == '+')
                    {
                        tokens.Add(new Operator(Operation.Addition));
                    }
                    else if (token == '-')
                    {
                        tokens.Add(new Operator(Operation.Subtraction));
                    }
                    else if (token == '*')
                    {
                        tokens.Add(new Operator(Operation.Multiplication));
                    }
                    else if (token == '/')
                    {
                        tokens.Add(new Operator(Operation.Division));
                    }
                    else if (token == '(' || token == ')')
                    {
                        tokens.Add(new Special(token));
                    }

                    ptr++;

                    // The loop ends only after the increment passes the last character, so every
                    // character is read once.
                    if (ptr >= exprStr.Length)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + " " + e.StackTrace);
                throw new MalformedExpressionException("Malformed Exception: " + exprStr, e);
            }


            return tokens;
        }

        /// <summary>
        /// Operands go straight to the output. An operator first pops stacked operators of equal or
        /// higher rank, stopping at a parenthesis, so equal ranks group left to right. For example,
        /// 1-2+3 becomes 1 2 - 3 +, and 2*({5}+1) becomes 2 {5} 1 + *.
        /// </summary>
        public static List<Token> InfixToPostfix(List<Token> infixTokens)
        {
            List<Token> postfixTokens = new List<Token>();
            Stack<Token> uncompletedTokens = new Stack<Token>();

            foreach (Token token in infixTokens)
            {
                switch (token.TokenType)
                {
                    case TokenType.Constant:
                    case TokenType.Variable:
                        postfixTokens.Add(token);
                        break;
                    case TokenType.Operator:
                        while (uncompletedTokens.Count != 0 &&
                            Precedence.precedence(token) <= Precedence.precedence(uncompletedTokens.Peek()) &&
                            uncompletedTokens.Peek().TokenType != TokenType.Special)
                        {
                            postfixTokens.Add(uncompletedTokens.Pop());
                        }
                        uncompletedTokens.Push(token);
                        break;
                    case TokenType.Special:
                        if (((Special)token).Symbol == '(')
                        {
                            while (uncompletedTokens.Count != 0 &&
                                    Precedence.precedence(token) < Precedence.precedence(uncompletedTokens.Peek()))
                            {
                                postfixTokens.Add(uncompletedTokens.Pop());
                            }

                            uncompletedTokens.Push(token);

                        }
                        else if (((Special)token).Symbol == ')')
                        {
                            // pop operators until an opening brace is seen
                            while (uncompletedTokens.Count != 0 && (uncompletedTokens.Peek().TokenType != TokenType.Special || ((Special)uncompletedTokens.Peek()).Symbol != '('))
                            {
                                postfixTokens.Add(uncompletedTokens.Pop());
                            }

                            // throw away the opening brace
                            if (uncompletedTokens.Count != 0)
                            {
                                uncompletedTokens.Pop();
                            }
                        }
                        break;
                }
            }

            // pop the remaining operators
            while (uncompletedTokens.Count != 0)
            {
                postfixTokens.Add(uncompletedTokens.Pop());
            }

            return postfixTokens;
        }

        /// <summary>
        /// Prints each token's ToString on its own line, for diagnostics.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Token token in tokens)
            {
                sb.Append(token.ToString() + "\n");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Operands are pushed. Each operator pops the right operand and then the left, so 10 4 -
        /// yields 6, not -6. The result is the value left on top of the stack.
        /// </summary>
        public object evaluate(Hashtable instrument)
        {
            if (instrument == null)
            {
                throw new ArgumentException("instrument should not be null", "instrument");
            }

            evalStack.Clear();
            try
            {
                for (int i = 0; i < tokens.Count; i++)
                {
                    Token token = tokens[i];

                    switch (token.TokenType)
                    {
                        
                        case TokenType.Constant :
                            evalStack.Push(((Constant)token).Value);
                            break;

                        case TokenType.Variable :
                            // An absent or null field counts as int 0, so {999}+1 evaluates to 1
                            // when field 999 is unset.
                            if (!instrument.ContainsKey(((Variable)token).FID) || instrument[((Variable)token).FID] == null)
                            {
                                evalStack.Push(((int)0));
                            }
                            else
                            {
                                evalStack.Push(instrument[((Variable)token).FID]);
                            }
                            break;

                        case TokenType.Operator:
                            object rightOperand = evalStack.Pop();
                            object leftOperand = evalStack.Pop();

                            // Both operand types are written to the console for every operator
                            // applied.
                            Console.WriteLine(leftOperand.GetType().ToString() + ", " + rightOperand.GetType().ToString());

                            Operator op = (Operator)token;
                            switch (op.Operation)
                            {

                                // Each operator yields a double when either operand is a double,
                                // and an int only when both are ints. Operands must be exactly
                                // boxed int or double; a long or decimal from the table throws
                                // InvalidCastException, which is logged and rethrown.
                                case Operation.Addition:
                                    if (rightOperand.GetType() == typeof(double) && leftOperand.GetType() == typeof(double))
                                    {
                                        evalStack.Push(((double)leftOperand + (double)rightOperand));
                                    }
                                    else if (rightOperand.GetType() == typeof(double))
                                    {
                                        evalStack.Push(((int)leftOperand + (double)rightOperand));
                                    }
                                    else if (leftOperand.GetType() == typeof(double))
                                    {
                                        evalStack.Push(((double)leftOperand + (int)rightOperand));
                                    }
                                    else
                                    {
                                        evalStack.Push(((int)leftOperand + (int)rightOperand));
                                    }

                                    break;

                                case Operation.Subtraction:
                                    if (rightOperand.GetType() == typeof(double) && leftOperand.GetType() == typeof(double))
                                    {
                                        evalStack.Push(((double)leftOperand - (double)rightOperand));
                                    }
                                    else if (rightOperand.GetType() == typeof(double))
                                    {
                                        evalStack.Push(((int)leftOperand - (double)rightOperand));
                                    }
                                    else if (leftOperand.GetType() == typeof(double))
                                    {
                                        evalStack.Push(((double)leftOperand - (int)rightOperand));
                                    }
                                    else
                                    {
                                        evalStack.Push(((int)leftOperand - (int)rightOperand));
                                    }

                                    break;

                                case Operation.Multiplication:
                                    if (rightOperand.GetType() == typeof(double) && leftOperand.GetType() == typeof(double))
                                    {
                                        evalStack.Push(((double)leftOperand * (double)rightOperand));
                                    }
                                    else if (rightOperand.GetType() == typeof(double))
                                    {
                                        evalStack.Push(((int)leftOperand * (double)rightOperand));
                                    }
                                    else if (leftOperand.GetType() == typeof(double))
                                    {
                                        evalStack.Push(((double)leftOperand * (int)rightOperand));
                                    }
                                    else
                                    {
                                        evalStack.Push(((int)leftOperand * (int)rightOperand));
                                    }

                                    break;

                                // Two ints use integer division, so 7/2 gives 3 and a zero int
                                // divisor throws DivideByZeroException. With a double on either
                                // side, 7/2.0 gives 3.5, and dividing by zero gives infinity or
                                // NaN instead of throwing.
                                case Operation.Division:
                                    if (rightOperand.GetType() == typeof(double) && leftOperand.GetType() == typeof(double))
                                    {
                                        evalStack.Push(((double)leftOperand / (double)rightOperand));
                                    }
                                    else if (rightOperand.GetType() == typeof(double))
                                    {
                                        evalStack.Push(((int)leftOperand / (double)rightOperand));
                                    }
                                    else if (leftOperand.GetType() == typeof(double))
                                    {
                                        evalStack.Push(((double)leftOperand / (int)rightOperand));
                                    }
                                    else
                                    {
                                        evalStack.Push(((int)leftOperand / (int)rightOperand));
                                    }
                                    break;
                            }

                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // An error is logged and then passed on to the caller.
                Console.WriteLine(e.Message + "\n" + e.StackTrace);
                throw;
            }
            // This Pop is outside the try, so an empty token list throws InvalidOperationException
            // without the console log. When more than one value remains, only the top one is
            // returned.
            return evalStack.Pop();
        }
 

    }
}
