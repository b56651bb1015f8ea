/*
 * Attribute for fields only that attaches a fixed integer value, read through Valor.
 */
using System;

namespace Mivorio.Empresarial.Utilitarios;

[AttributeUsage(AttributeTargets.Field)]
public class ValorEnumeradoAttribute : Attribute
{
    public int Valor { get; }

    public ValorEnumeradoAttribute(int valor)
    {
        Valor = valor;
    }
}
