/*
 * Manages NBS material records: lookup by code, save with a unique NBS number check, and delete
 * that turns a database constraint conflict into an error in the response. Saving first looks up
 * any record with the same NBS number. That record drives both the duplicate check and the audit
 * fields kept on update.
 */
using AutoMapper;
using System.Data.SqlClient;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Dtos.Validators;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using BD = Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class MaterialNbsServico : AbstractServico, IMaterialNbsServico, IAutoInjecao
    {
        private readonly IMaterialNbsRepositorio _materialNbsRepositorio;

        public MaterialNbsServico(BancoContexto contexto, IMapper mapper, IMaterialNbsRepositorio materialNbsRepositorio) : base(contexto, mapper)
        {
            _materialNbsRepositorio = materialNbsRepositorio;
        }

        public ServicoResposta<BD.Tabelas.Estoque.Cadastros.MaterialNbs> Obter(int id)
        {
            var dados = ObterPorId(id);

            ValidarRegistroLocalizado(dados);

            return Response(dados);
        }

        public ServicoResposta<int> Gravar(MaterialNbsDto dto)
        {
            if (!IsDtoValido<MaterialNbsDto, MaterialNbsDtoValidator>(dto))
                return Response<int>(0);

            // The record found here is either the one being edited or another record holding the
            // same number.
            var dados = ObterPorNumeroNbs(dto.NumeroNbs);

            ValidarGravarDados(dados, dto);

            var codigo = GravarDados(dados, dto);

            return Response(codigo);
        }

        public ServicoResposta Excluir(int id)
        {
            try
            {
                var registro = ObterPorId(id);
 
                ValidarRegistroLocalizado(registro);
 
                ExcluirDados(registro);
 
                return Response();
            }
            catch (SqlException sqlEx) when (sqlEx.Number == 547)
            {
                // SQL Server error 547 is a constraint conflict. Here it means other records still
                // reference this material, so the error is reported in the response instead of
                // propagating.
                AdicionarErro("Não é possível excluir o registro, pois há Cadastros NBS Estoque vinculados!");
 
                return Response();
            }
            catch (System.Exception exceptionDesconhecida)
            {
                // Any other exception leaves the method to the caller.
                throw exceptionDesconhecida;
            }
        }


        #region Métodos privados

        private void ValidarRegistroLocalizado(BD.Tabelas.Estoque.Cadastros.MaterialNbs materialNbs)
        {
            if (materialNbs == null)
                AdicionarErro("Não foi localizado um registro para o código informado!");
        }

        private void ValidarGravarDados(BD.Tabelas.Estoque.Cadastros.MaterialNbs materialNbs, MaterialNbsDto dto)
        {
            if (IsCadastrado(materialNbs, dto))
                AdicionarErro(nameof(dto.NumeroNbs), "O número NBS já está cadastrado!");
        }

        private int GravarDados(BD.Tabelas.Estoque.Cadastros.MaterialNbs materialNbs, MaterialNbsDto dto)
        {
            if (AnyErros())
                return 0;

            var model = Mapper.Map<BD.Tabelas.Estoque.Cadastros.MaterialNbs>(dto);
            // When a record with this NBS number exists, its CodigoUsuario and DataCadastro are
            // kept, so an edit leaves them unchanged. A new number takes them from the DTO's
            // CodigoUsuarioCadastro and DataCadastro.
            model.CodigoUsuario = materialNbs?.CodigoUsuario ?? dto.CodigoUsuarioCadastro;
            model.DataCadastro = materialNbs?.DataCadastro ?? dto.DataCadastro;

            // The repository returns a long that is narrowed to int for the response.
            return (int)_materialNbsRepositorio.InserirAtualizar(model);
        }

        private void ExcluirDados(BD.Tabelas.Estoque.Cadastros.MaterialNbs materialNbs)
        {
            if (!AnyErros())
                _materialNbsRepositorio.Deletar(materialNbs);
        }

        private bool IsCadastrado(BD.Tabelas.Estoque.Cadastros.MaterialNbs materialNbs, MaterialNbsDto dto)
        {
            // Example: saving Codigo 0 with a number already held by record 7 is a duplicate;
            // saving record 7 with its own number is not, because the codes match.
            if (materialNbs != null && (dto.Codigo != materialNbs.Codigo))
                return (dto.NumeroNbs == materialNbs.NumeroNbs);

            return false;
        }

        private BD.Tabelas.Estoque.Cadastros.MaterialNbs ObterPorId(int id)
        {
            if (id <= 0)
                return null!;

            return _materialNbsRepositorio.ObterPorId(id);
        }

        private BD.Tabelas.Estoque.Cadastros.MaterialNbs ObterPorNumeroNbs(string numeroNbs)
        {
            return _materialNbsRepositorio.ObterPorNumeroNbs(numeroNbs);
        }

        #endregion
    }
}
