using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="MaterialNbsServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface IMaterialNbsServico : IAutoInjecao
    {
        ServicoResposta<BD.Tabelas.Estoque.Cadastros.MaterialNbs> Obter(int id);

        ServicoResposta<int> Gravar(MaterialNbsDto dto);

        ServicoResposta Excluir(int id);
    }
}
