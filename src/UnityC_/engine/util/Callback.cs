public delegate void Callback();                                         // callback with no return type no params to be passed
public delegate void Callback<T>(T arg1);                                // call back with no return type 1 param of type T
public delegate void Callback<T, U>(T arg1, U arg2);                     // callback with no return type 2 params of type T, U
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);          // callback with no return type 3 params of type T, U, V
