namespace Mivorio.Empresarial.Negocios.Fcp.Dtos;

/// <summary>
/// Retorno do método CalcularFcp no serviço de FcpServico
/// </summary>
public class CalcularFcpRetornoDto
{
    public decimal ValorFcp { get; set; }
    public decimal PercentualFcp { get; set; }

    public CalcularFcpRetornoDto()
    {
    }

    public CalcularFcpRetornoDto(decimal valorFcp, decimal percentualFcp)
    {
        ValorFcp = valorFcp;
        PercentualFcp = percentualFcp;
    }
}
