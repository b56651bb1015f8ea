/*
 * Looks up a company by code and returns its name in a ServicoResposta, adding a not-found error
 * when no record exists.
 */
using AutoMapper;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Dtos.Validators;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using BD = Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class EmpresaServico : AbstractServico, IEmpresaServico, IAutoInjecao
    {
        private readonly INovoEmpresaRepositorio _empresaRepositorio;

        public EmpresaServico(BancoContexto contexto, IMapper mapper, INovoEmpresaRepositorio empresaRepositorio)
         : base(contexto, mapper)
        {
            _empresaRepositorio = empresaRepositorio;
        }

        public ServicoResposta<string> ObterNome(int codigoEmpresa)
        {
            var dados = ObterPorId(codigoEmpresa);

            ValidarRegistroLocalizado(dados);

            // On a miss the data is null and the response reports failure. For example,
            // ObterNome(0) never reaches the repository, gets null, records the not-found message
            // and returns success false with null data.
            return Response(dados?.Nome);
        }

        #region Métodos privados

        private void ValidarRegistroLocalizado(BD.Tabelas.Empresa empresa)
        {
            if (empresa == null)
                AdicionarErro("Não foi localizado o registro para o código informado!");
        }

        private BD.Tabelas.Empresa ObterPorId(int codigoEmpresa)
        {
            // Codes of zero or below are treated as not found without querying the repository.
            if (codigoEmpresa <= 0)
                return null!;

            return _empresaRepositorio.ObterPorId(codigoEmpresa);
        }

        #endregion
    }
}
