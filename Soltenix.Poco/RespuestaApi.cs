/// <summary>
/// Generic reply in the global namespace with an Exito flag, a Mensaje, and a Resultado of type T
/// that defaults to default(T).
/// </summary>
public class RespuestaApi<T>
{
    public bool Exito { get; set; }

    public string Mensaje { get; set; }

    public T Resultado { get; set; }
}
