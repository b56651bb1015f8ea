namespace Mivorio.Empresarial.Negocios.Fcp.Dtos;

/// <summary>
/// Retorno do metodo CalcularFcpSt do serviço FcpServico
/// </summary>
public class CalcularFcpStRetornoDto
{
    public decimal ValorFcpSt { get; set; }
    public decimal PercentualFcpSt { get; set; }

    public CalcularFcpStRetornoDto()
    {
    }

    public CalcularFcpStRetornoDto(decimal valorFcpSt, decimal percentualFcpSt)
    {
        ValorFcpSt = valorFcpSt;
        PercentualFcpSt = percentualFcpSt;
    }
}
