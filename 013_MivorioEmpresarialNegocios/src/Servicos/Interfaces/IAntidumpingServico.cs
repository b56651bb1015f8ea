using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="AntidumpingServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface IAntidumpingServico : IAutoInjecao
    {
        ServicoResposta CalcularOutrasNotas(CalcularAntidumpingOutrasNotasEnvioDto dto);
    }
}
