using System.Collections.Generic;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="MaterialNbsEstadoServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface IMaterialNbsEstadoServico : IAutoInjecao
    {
        ServicoResposta<MaterialNbsEstadoDto> Obter(long id);

        ServicoResposta<long> Gravar(MaterialNbsEstadoDto dto);

        ServicoResposta Excluir(long id);
    }
}
