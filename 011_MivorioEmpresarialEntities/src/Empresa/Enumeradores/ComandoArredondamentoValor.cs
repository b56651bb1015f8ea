namespace Mivorio.Empresarial.Entities.Empresa.Enumeradores
{
    /// <summary>
    /// Opções de arredondamento de valor desejado
    /// Essa parametrização ocorre de forma fixa e distribuída em alguns pontos, como na emissão de notas e pedidos
    /// Para obter uma maior precisão no arredondamento, deve-se utilizar o parâmetro "Valor Venda Arredondado" 
    /// </summary>
    public enum ComandoArredondamentoValor
    {
        /// <summary>
        /// Valor Inalterado (0.5551 = 0.5551)
        /// </summary>
        ValorInalterado = 0,

        /// <summary>
        /// Valor Terceira Casa Decimal (0.5551 = 0.556)
        /// </summary>
        ValorTerceiraCasaDecimal = 1,

        /// <summary>
        /// Valor Segunda Casa Decimal (5.557 = 5.56)
        /// </summary>
        ValorSegundaCasaDecimal = 2,

        /// <summary>
        /// Valor Primeira Casa Decimal (5.57 = 5.6)
        /// </summary>
        ValorPrimeiraCasaDecimal = 3,

        /// <summary>
        /// Valor Real Especifico (5.57557577)
        /// </summary>
        ValorReal = 4,
    }
}
